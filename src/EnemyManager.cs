/*
 * Drives the enemy side of stage progress, and keeps one BaseEnemy instance that is re-initialised
 * with either a common entry or a boss entry for the current chapter and section. Damage forwards
 * fighter hits to that enemy. Destroyed then branches to the next common, to the boss warning, or
 * to the boss defeat scene, each run as a coroutine. IsDestroy works as a lock: every transition
 * sets it true and clears it at the end, so Damage, BossRetry and BossAway are ignored in between.
 * A boss fight is timed to 30 seconds in Run. IResult advances and saves progress, then waits for
 * NextButton before the next stage or the ending.
 */
#pragma warning disable 0414
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Main;

/// <summary>
/// 通常の敵や天誅の敵を管理するクラス
/// </summary>
public class EnemyManager : MonoBehaviour
{
  /// <summary>
  /// Write-only views onto the enemy name, life text and fill bar; LifeLabel formats the decimal
  /// through UnitConvert.
  /// </summary>
  [System.Serializable] public class EnemyUI
  {
    [SerializeField] UILabel name_label;            //ザコの名前
    [SerializeField] UILabel life_label;            //ザコのライフ
    [SerializeField] UISprite life_bar;             //ザコのライフバー
    public string NameLabel { set { name_label.text = value; } }
    public decimal LifeLabel { set { life_label.text = PublicMethod.UnitConvert(value); } }
    public float LifeBarValue { get { return life_bar.fillAmount; } set { life_bar.fillAmount = value; } }
  }

  [SerializeField] Transform enemy_parent;          //プレハブを生成する親オブジェクト
  public Transform CacheEnemyParent
  {
    get { return enemy_parent; }
  }
  [SerializeField] BaseEnemy enemy;                 //Enemyオブジェクトのプレハブ
  [SerializeField] TextWindow textwindow;           //メッセージウィンドウ
  [SerializeField] EnemyCountUI count_ui;           //ザコの残り数とボス戦に移行するボタンのUI
  [SerializeField] BossTimerUI timer_ui;            //ボス戦タイマー
  [SerializeField] EnemyStageFade stage_fade;       //ステージ切り替え時の演出UI
  [SerializeField] Transform coin_parent;           //生成したコインを格納する親オブジェクト
  [SerializeField] Transform coin_target;           //コインの移動先オブジェクト
  [SerializeField] GameObject coin_prefab;          //コインのプレハブ
  [SerializeField] UISprite fadesprite;             //ステージ切り替え時に使用するフェード用スプライト
  [SerializeField] BossCutin bosscutin;             //ボスのカットイン
  [SerializeField] UILabel chapter_label;           //章名ラベル
  [SerializeField] GameObject warning_obj;          //ボス戦に入るまでの警告
  [SerializeField] ChapterStart chapter_start;      //章が始まった演出
  [SerializeField] EnemyUI enemy_ui;                //ザコUI
  [SerializeField] BossSerif boss_serif;            //ボスの吹き出し

  Data.EnemyData data;                              //敵のデータ
  BaseEnemy enemy_obj;                              //Enemyオブジェクトのコンポーネントを持ったオブジェクト

  public GameManager game_manager { get; private set; }   //ゲームマネージャ

  int common_count;                                                      //ザコ敵の番号
  /// <summary>
  /// The index is zero-based, but the label shows it one-based, so index 0 displays 1; every
  /// assignment refreshes the label.
  /// </summary>
  public int CommonNowNumber
  {
    get { return common_count; }
    set
    {
      common_count = value;
      count_ui.CommonCountLabel = common_count + 1;
    }
  }
  int prev_chapter;                                     //章の変わり目検知時の章の番号
  int prev_section;                                     //章の変わり目検知時の節の番号
  int destroy_common;                                   //撃破した敵の番号

  public int ChapterNumber { get; private set; }        //現在の章の番号
  public int SectionNumber { get; private set; }        //現在の節の番号

  public bool IsDestroy { get; private set; }           //1つの章が完了したときにtrue、それ以外はfalse
  public bool IsStop { get; private set; }              //今は立ち止まっているか

  bool _bossundestroy;                                  //過去にボスの討伐に失敗したならtrue

  /// <summary>
  /// The setter keeps the retry button's visibility in step with the flag, and DataSave stores it
  /// as 1 or 0.
  /// </summary>
  public bool BossUndestroy
  {
    get { return _bossundestroy; }
    set
    {
      _bossundestroy = value;
      count_ui.BossRetryActive = _bossundestroy;
    }
  }

  public bool IsCoinMove { get; private set; }          //コインを移動させるかどうか（演出中にコインを移動させないようにするため）

  public bool IsBoss { get; private set; }              //ボス戦ならtrue

  float bosstimer;                                      //ボス戦の開始時間

  public void Init(GameManager manager)
  {
    game_manager = manager;

    data = GameDataExtension.Data.EnemyDatas;

    // A missing key reads 0, so a first run starts with no failed boss.
    BossUndestroy = PlayerPrefs.GetInt("ボス討伐失敗") == 1;

    // Chapters are stored one-based and sections zero-based; a saved chapter past the last entry
    // (saved once the last boss is beaten) is read as the last chapter.
    ChapterNumber = Math.Min(PlayerPrefs.GetInt("章番号", 1), data.Chapter.Length);
    SectionNumber = PlayerPrefs.GetInt("節番号", 0);
    // Assigned through the property so the count label is filled from the saved index, which
    // defaults to the first common.
    CommonNowNumber = PlayerPrefs.GetInt("ザコ番号");

    var nowchapter = data.Chapter[ChapterNumber - 1];
    var nowsection = nowchapter.Section[SectionNumber];

    //章と節の羅列
    chapter_label.text = PublicMethod.StringBuild(nowchapter.Name, "  ", nowsection.Name);

    //特定の節もしくは章でプレイ画面に入ると演出が始まる
    var sectionstart_tag = PublicMethod.StringBuild(nowsection.Name, "_スタート");
    var chapterstart_tag = PublicMethod.StringBuild(nowchapter.Name, "_スタート");
    // These flags are set to 1 only by INextStage after the intro plays, so a missing key means
    // the intro has not been seen yet.
    var sectionstart = PlayerPrefs.GetInt(sectionstart_tag) == 1;
    var chapterstart = PlayerPrefs.GetInt(chapterstart_tag) == 1;

    if (!sectionstart)
    {
      stage_fade.IsFadeSpriteBGActive = true;
    }
    if (!chapterstart)
    {
      chapter_start.IsActive = true;
    }

    IsBoss = false;

    //ザコモンスターの情報設定
    InitCommonEnemy();

    MyException.Enable(enemy.CacheGameObject);
  }

  public void Run()
  {
    //ボス戦が始まったら30秒のタイマーが開始される
    if(IsBoss)
    {
      // Elapsed seconds since the boss appeared; at 12 s the bar reads 0.6 and the label 18.
      var diff = Time.timeSinceLevelLoad - bosstimer;
      timer_ui.TimerBar = 1f - (diff / 30f);
      timer_ui.TimerLabel = 30f - diff;
      if(diff >= 30f)
      {
        IsBoss = false;
        // The IsDestroy check keeps a timeout from starting the failure path while another
        // transition already holds the lock.
        if(!IsDestroy)
        {
          IsDestroy = true;
          count_ui.BossAwayActive = false;
          StartCoroutine(IBossUnDestroy());
        }
      }
    }
  }

  decimal maxlife;      //その敵の最大体力

  //ライフが更新されたらUIも更新する
  public void UIUpdate(decimal life)
  {
    enemy_ui.LifeLabel = life;
    // Equivalent to life / maxlife: with max 200 and life 50 the bar is 0.25; maxlife of 0 makes
    // the decimal division throw.
    enemy_ui.LifeBarValue = 1f - (float)((maxlife - life) / maxlife);
  }

  //Enemyの初期化時に敵の情報に応じてUIも更新する
  //コモン、ボス共に使用する
  void UIInit(Data.EnemyData.Data data)
  {
    enemy_ui.NameLabel = data.Name;
    enemy_ui.LifeLabel = data.Life;
    // Stored per enemy so UIUpdate's ratio refers to whichever enemy UIInit last set up.
    maxlife = data.Life;
    enemy_ui.LifeBarValue = 1f;
  }

  //コモン用のザコモンスター初期化
  public void InitCommonEnemy()
  {
    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];

    // The same instance serves commons and bosses; the enemy and its UI are fed the same entry.
    enemy.Init(this, section.Commons[CommonNowNumber]);

    UIInit(section.Commons[CommonNowNumber]);
  }

  int serif_count = 0;                      //セリフの番号
  float[] serif_life = new float[5] {1f, 0.8f, 0.6f, 0.4f, 0.2f};       //セリフの番号が進行する条件に用いる値
  bool[] serif_flag = new bool[5];          //セリフが出たかどうか

  //ボス用のザコモンスター初期化
  void InitBossEnemy()
  {
    // Clears per-boss line progress so each boss fight starts from the first line.
    serif_count = 0;
    for(var i = 0; i < serif_flag.Length; i++)
    {
      serif_flag[i] = false;
    }
    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];

    enemy.Init(this, section.Bosss);

    UIInit(section.Bosss);
  }

  public void BossRetry()
  {
    // Retry is accepted only outside a transition; raising IsDestroy also blocks damage while
    // INextBoss fades out the common.
    if(!IsDestroy)
    {
      IsCoinMove = false;
      IsDestroy = true;

      count_ui.CommonCountActive = false;
      count_ui.BossRetryActive = false;
      StartCoroutine("INextBoss");
    }
  }

  public void BossAway()
  {
    // Abandoning the fight takes the same failure path as the 30-second timeout in Run.
    if(!IsDestroy)
    {
      IsCoinMove = false;
      IsDestroy = true;

      count_ui.BossAwayActive = false;
      StartCoroutine(IBossUnDestroy());
    }
  }

  //ダメージを受けたらダメージ判定を行う
  public void Damage(decimal power)
  {
    // Hits during any transition are dropped, so a kill cannot register twice.
    if(enemy != null && !IsDestroy)
    {
      enemy.DamageCheck(power);
    }
  }

  //駆逐したら演出処理とボス戦の移行処理を行う
  public void Destroyed(Data.EnemyData.EnemyType type)
  {
    // Raised first so further Damage calls are refused before any branch runs.
    IsDestroy = true;
    enemy_ui.LifeBarValue = 0f;

    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];

    if(type == Data.EnemyData.EnemyType.Common)
    {
      // Coins use the killed common's reward before the index moves on.
      CoinCreate(section.Commons[CommonNowNumber].GetCoin);
      if(!BossUndestroy)
      {
        // With 5 commons, kills at indices 0–3 advance to the next one, and the kill at index 4
        // starts the boss warning; destroy_common keeps the killed index.
        if(CommonNowNumber < section.Commons.Length - 1)
        {
          destroy_common = CommonNowNumber;
          CommonNowNumber++;
          StartCoroutine("INextCommon");
        }
        else
        {
          StartCoroutine(INextBoss());
        }
      }
      else
      {
        // After a failed boss, commons cycle at random: the integer Range excludes the upper
        // bound, giving 0..Length-1, possibly the same one again.
        CommonNowNumber = UnityEngine.Random.Range(0,section.Commons.Length);
        StartCoroutine("INextCommon");
      }
    }
    else if(type == Data.EnemyData.EnemyType.Boss)
    {
      // A per-section flag saved as 1 once its boss is beaten.
      string destroy_tag = PublicMethod.StringBuild(section.Name, "_天誅");
      PlayerPrefs.SetInt(destroy_tag, 1);

      CoinCreate(section.Bosss.GetCoin);
      IsCoinMove = false;
      boss_serif.Stop();

      // Clearing BossUndestroy also hides the retry button through its setter, and IsBoss false
      // stops Run's timer.
      BossUndestroy = false;
      IsBoss = false;
      StartCoroutine(IBossCutInEnd());
    }
  }

  //ザコ敵とボスを倒す前のコインを生成（演出時はコインの移動を停止するための処理実装済み）
  public void CoinCreate(decimal value)
  {
    // The integer Range excludes 6, so a drop is split into 1 to 5 coins.
    var coin_counst = UnityEngine.Random.Range(1,6);

    // The decimal remainder is truncated to int: 120 split 4 ways gives 0, so four coins of 30
    // each; 121 gives 1, so one coin of 121; 10.5 split 2 ways leaves 0.5, which truncates to 0,
    // so two coins of 5.25.
    var result = (int)(value % coin_counst);

    //5以下でコインの値が割り切れたとき分割して生成
    if(result == 0)
    {
      for(var i = 0; i < coin_counst; i++)
      {
        var coin = ObjectPool.GetGameObject(coin_prefab).GetComponent<Coin>();
        coin.Init(coin_parent, coin_target, value / coin_counst);
      }
    }
    //割り切れない場合は１つ生成
    else
    {
      var coin = ObjectPool.GetGameObject(coin_prefab).GetComponent<Coin>();
      coin.Init(coin_parent, coin_target, value);
    }
  }

  public decimal GetRandomCoin()
  {
    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];
    // Picks a random common's reward in the current section, with the upper bound excluded.
    var coin = section.Commons[UnityEngine.Random.Range(0, section.Commons.Length)].GetCoin;
    return coin;
  }

  public void DataSave()
  {
    PlayerPrefs.SetInt("章番号", ChapterNumber);
    PlayerPrefs.SetInt("節番号", SectionNumber);
    PlayerPrefs.SetInt("ザコ番号", CommonNowNumber);
    PlayerPrefs.SetInt("ボス討伐失敗", BossUndestroy ? 1 : 0);
  }

  /// <summary>
  /// Set by NextButton, polled each frame by IResult, and cleared once seen.
  /// </summary>
  bool isnextbutton;
  
  //次のステージに進むボタン
  public void NextButton()
  {
    isnextbutton = true;
  }

  IEnumerator INextCommon()
  {
    // Restores the count UI in case the boss path hid it.
    if(count_ui.CommonCountActive != true)
    {
      count_ui.CommonCountActive = true;
    }
    // The enemy is swapped while faded out, and IsDestroy is cleared only after the 0.25 s
    // fade-in, so no damage lands mid-swap.
    yield return StartCoroutine(enemy.ISetAlpha(false, 0.25f));
    InitCommonEnemy();
    yield return StartCoroutine(enemy.ISetAlpha(true, 0.25f));
    IsDestroy = false;
  }

  IEnumerator IBossUnDestroy()
  {
    // Failure path: BossUndestroy becomes true, so later kills draw random commons and the retry
    // button shows until a retry or a win.
    AudioController.StopMusic();
    IsBoss = false;
    boss_serif.Stop();
    BossUndestroy = true;
    timer_ui.IsActive = false;
    count_ui.BossRetryActive = true;
    yield return StartCoroutine(enemy.ISetAlpha(false,0.25f));
    InitCommonEnemy();
    count_ui.CommonCountActive = true;
    yield return StartCoroutine(enemy.ISetAlpha(true,0.25f));
    IsCoinMove = true;
    IsDestroy = false;
    AudioController.PlayMusic("プレイ中");
  }

  IEnumerator INextBoss()
  {
    count_ui.CommonCountActive = false;
    //敵が倒されたほうのコルーチンを確実に終了させる
    StopCoroutine("INextCommon");
    yield return StartCoroutine(enemy.ISetAlpha(false, 0.25f));

    // Ends with the warning shown and IsDestroy still true; the fight begins only when
    // BossAppearance runs.
    MyException.Disable(enemy.CacheGameObject);
    AudioController.StopMusic();

    AudioController.Play("ボス戦に入る前");

    warning_obj.SetActive(true);
  }

  public void BossAppearance()
  {
    StartCoroutine("IBossAppearance");
  }

  IEnumerator IBossAppearance()
  {
    IsCoinMove = false;
    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];

    var cutin_tag = PublicMethod.StringBuild(section.Name, "_カットイン");
    var cutin = (PlayerPrefs.GetInt(cutin_tag) == 1);

    // The cutscene plays only on a section's first appearance and never on a retry; the flag is
    // saved before playing, so later appearances skip it.
    if(!BossUndestroy && !cutin)
    {
      PlayerPrefs.SetInt(cutin_tag, 1);
      yield return StartCoroutine(IBossCutInStart());
    }
    else
    {
      // Without the cutscene, the boss is set up directly with the same steps that IBossCutInStart
      // takes behind its overlay.
      InitBossEnemy();
      timer_ui.IsActive = true;
      MyException.SetColor(enemy.Texture, 1f);
      MyException.Enable(enemy.CacheGameObject);
      yield return StartCoroutine(enemy.ISetAlpha(true,0.25f));
      AudioController.PlayMusic("プレイ中(ボス)");

    }
    warning_obj.SetActive(false);
    IsDestroy = false;
    // The timer starts after any intro finishes, so cutscene time does not count toward the 30
    // seconds.
    bosstimer = Time.timeSinceLevelLoad;
    count_ui.BossAwayActive = true;
    IsBoss = true;
    IsCoinMove = true;
    boss_serif.Show(section.Bosss);
  }

  //ボス戦の開始演出
  IEnumerator IBossCutInStart()
  {
    AudioController.StopMusic(0.25f);
    var chapter = data.Chapter[ChapterNumber - 1];
    var boss = chapter.Section[SectionNumber].Bosss;
    var text = boss.ArrivalText;

    // Arrival uses Cutin[0]; the defeat scene uses Cutin[0] and then Cutin[1], so a boss needs two
    // entries.
    bosscutin.Cutin.mainTexture = boss.Cutin[0].texture;

    SetTitle(chapter, boss);
    yield return StartCoroutine(bosscutin.IFadeStart(true, 0.25f));

    // The boss is set up while the cutin covers the screen.
    InitBossEnemy();
    timer_ui.IsActive = true;
    MyException.SetColor(enemy.Texture, 1f);
    MyException.Enable(enemy.CacheGameObject);
    yield return new WaitForSeconds(1f);

    // Each line waits 0.1 s, sets the speaker, and then waits for its text to finish before the
    // next one.
    for(int i = 0; i < text.Count;i++)
    {
      yield return new WaitForSeconds(0.1f);
      textwindow.EnemyText.NameLabel = text[i].Name;
      yield return StartCoroutine(textwindow.EnemyText.SetText(text[i].Contents, true, null, 0f, 1.25f, 0.075f, false));
    }
    yield return StartCoroutine(bosscutin.IFadeStart(false, 0.25f));
    AudioController.PlayMusic("プレイ中(ボス)");
  }

  //ボスを倒したときの演出
  IEnumerator IBossCutInEnd()
  {
    AudioController.StopMusic(0.25f);
    var player = GameDataExtension.Data.FiterDatas.Datas[0];
    var chapter = data.Chapter[ChapterNumber - 1];
    var boss = chapter.Section[SectionNumber].Bosss;
    var text = boss.DestoryedText;

    bosscutin.Cutin.mainTexture = boss.Cutin[0].texture;

    SetTitle(chapter, boss);
    yield return StartCoroutine(bosscutin.IFadeStart(true, 0.25f));

    // The section is not advanced yet, so this loads a common from the beaten section behind the
    // overlay; INextStage loads again after IResult advances.
    InitCommonEnemy();
    MyException.Enable(enemy.CacheGameObject);
    count_ui.BossAwayActive = false;
    timer_ui.IsActive = false;
    // Reset after InitCommonEnemy, so the next stage starts from its first common.
    CommonNowNumber = 0;
    count_ui.CommonCountActive = true;
    yield return new WaitForSeconds(0.5f);

    // Every line except the last goes to the enemy window, pausing only when the speaker changes.
    for(int i = 0; i < text.Count - 1; i++)
    {
      if(textwindow.EnemyText.NameLabel != text[i].Name)
      {
        textwindow.EnemyText.NameLabel = text[i].Name;
        yield return new WaitForSeconds(0.1f);
      }
      yield return StartCoroutine(textwindow.EnemyText.SetText(text[i].Contents, true, null, 0f, 1.25f, 0.075f, false));
    }

    var textname = text[text.Count - 1].Name;
    // The last line goes to the fighter window; a speaker equal to that literal is shown as the
    // first fighter's name, and SendTextCompleted is handed to SetText as its callback.
    textwindow.FighterText.NameLabel = (textname == "非リア") ? player.Name : textname;
    bosscutin.Cutin.mainTexture = boss.Cutin[1].texture;
    bosscutin.AnimationStart();
    yield return StartCoroutine(textwindow.FighterText.SetText(text[text.Count - 1].Contents, false, SendTextCompleted, 0f, 2.5f, 0.05f, true));
  }

  //章の名前と天誅セリフのタイトルを設定する
  void SetTitle(Data.EnemyData.StageChapter chapter, Data.EnemyData.Data boss)
  {
    // One-based display: section 0 shows 第1話.
    bosscutin.TitleLabel = PublicMethod.StringBuild(chapter.Name, "  第", SectionNumber + 1, "話");
    bosscutin.SubTitleLabel = boss.Name;
  }

  //天誅の最後が終わったら呼ばれるメソッド
  public void CutinCompleted()
  {
    StartCoroutine(ScreenShot.ITakeScreenShot());
  }

  //天誅が終わってセリフが終わったらこれを呼ぶ
  public void SendTextCompleted()
  {
    AudioController.PlayMusic("天誅2");
    StartCoroutine(IResult());
  }

  //天誅いべんとが終わったら次のステージに行く
  IEnumerator IResult()
  {
    var chapter = data.Chapter;
    var section = chapter[ChapterNumber - 1].Section;
    bool gameclear = false;

    // With 3 sections, index 2 becomes 3, wraps to 0 and moves to the next chapter; with 5
    // chapters, reaching 6 marks the game clear.
    SectionNumber++;

    if(section.Length <= SectionNumber)
    {
      SectionNumber = 0;
      ChapterNumber++;
    }
    if(data.Chapter.Length < ChapterNumber)
    {
      gameclear = true;
      PlayerPrefs.SetInt("ゲームクリア", 1);
    }
    DataSave();
    stage_fade.IsButtonActive = true;
    // Waits one frame at a time until NextButton is pressed.
    while(isnextbutton != true)
    {
      yield return null;
    }
    isnextbutton = false;
    textwindow.FighterText.IsActive = false;
    stage_fade.IsButtonActive = false;

    // Skipped on clear because data.Chapter[ChapterNumber - 1] would be past the array.
    if(gameclear != true)
    {
      yield return StartCoroutine(INextStage(true));
    }
    else
    {
      yield return StartCoroutine(FadeManager.Instance.Darkly("Ending"));
    }
  }

  //次のステージに行く演出
  public IEnumerator INextStage(bool bossdestroyed)
  {
    var chapter = data.Chapter[ChapterNumber - 1];
    var section = chapter.Section[SectionNumber];

    var sectionstart_tag = PublicMethod.StringBuild(section.Name, "_スタート");
    var chapterstart_tag = PublicMethod.StringBuild(chapter.Name, "_スタート");
    // The flags are read before INextStage sets them, so each intro plays only on a first visit.
    var sectionstart = PlayerPrefs.GetInt(sectionstart_tag) == 1;
    var chapterstart = PlayerPrefs.GetInt(chapterstart_tag) == 1;

    //ステージ切り替え演出を表示
    if(!sectionstart)
    {
      stage_fade.IsFadeSpriteBGActive = true;
    }

    if(!chapterstart)
    {
      chapter_start.IsActive = true;
    }

    chapter_label.text = PublicMethod.StringBuild(chapter.Name, "  ", section.Name);

    if(bossdestroyed)
    {
      yield return StartCoroutine(bosscutin.IFadeStart(false, 0.25f));
      bosscutin.AnimationEnd();
    }

    AudioController.StopMusic();

    // Loads the first common of the new stage while the stage fade still covers the field.
    InitCommonEnemy();

    if(!chapterstart)
    {
      PlayerPrefs.SetInt(chapterstart_tag, 1);
      yield return StartCoroutine(chapter_start.IPlay(ChapterNumber - 1));
    }

    if(!sectionstart)
    {
      PlayerPrefs.SetInt(sectionstart_tag, 1);
      yield return StartCoroutine(stage_fade.ILabelFade(chapter.Name, SectionNumber + 1, section.Name, 1f));
    }

    // IsDestroy is cleared last, so damage resumes only after every intro coroutine has finished.
    IsCoinMove = true;
    AudioController.PlayMusic("プレイ中");
    IsDestroy = false;
  }

}
