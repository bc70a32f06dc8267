/*
 * Sets up a fighter on the field, derives its attack power from a saved level, and spawns pooled
 * effect objects. Init stores the manager, camera, enemy transform and data, faces the sprite by
 * screen side, and then calls SetParams. SetParams computes Power and Dps and starts the attack
 * timer through IntervalReset. Run does nothing at this level. A derived Run compares the level
 * clock against starttime and interval. AttackEffectCrate applies Power through the enemy manager
 * before spawning the hit effect near the enemy.
 */
using UnityEngine;
using System;
using Main;

public class BaseFighter : BaseObject
{
  [System.Serializable]
  public class Effect
  {
    public GameObject change;   //戦士が変わった時の演出オブジェクト
    public GameObject attack;   //戦士が攻撃した時の演出オブジェクト
  }
  protected FighterManager manager;           //管理クラス
  protected Data.FighterData.Data data;       //データベース読み込み用、編集不可

  [SerializeField] protected SpriteRenderer texture;            //戦士の画像
  [SerializeField] protected Sprite[] attack_texture;   //攻撃した時に変わる画像
  [SerializeField] protected Effect effect;             //change→変わる時のエフェクト、attack→攻撃した時のエフェクト

  protected string fightername;             //戦士の名前
  protected Camera view_camera;             //カメラ
  protected Transform enemy;                //Enemyオブジェクトの座標を取る用

  /// <summary>
  /// Power divided by data.Interval and rounded down, set only in SetParams.
  /// </summary>
  public decimal Dps { get; private set; }
  public decimal Power { get; private set; }

  protected bool isinit;                //初期化完了したらOK
  protected bool activestate;           //アクティブステートになっているかどうか。true殴る演出、false待機状態

  protected float starttime;                        //基本時間
  protected float interval;                         //攻撃するまでの経過時間

  protected Vector3 initpos;                        //初期位置
  protected string attackeffect_name;               //プレハブからビルドしないと出ない画像名を始めに作成しておく
  protected Sprite cache_texture;                   //攻撃状態の画像から変化するときの画像

  /// <summary>
  /// Returns the renderer's current sprite, which may differ from the cache_texture field captured
  /// at Init.
  /// </summary>
  public Sprite CacheTextures
  {
    get { return texture.sprite; }
  }
  public Sprite[] AttackTextures
  {
    get { return attack_texture; }
  }
  protected Vector3 move_point;                     //ランダムに移動する点
  protected float speed_rate;                       //移動速度

  public virtual void Awake()
  {
    base.Awake();
  }

  //初期化処理
  public virtual void Init(FighterManager _manager, Data.FighterData.Data _data, Transform parent, Vector3 worldpos, Transform _enemy)
  {
    manager = _manager;
    view_camera = manager.game_manager.ViewCamera;
    cache_texture = texture.sprite;

    Position = worldpos;

    // Read back after Position is assigned, so it holds the spawn world position that Fighter
    // returns to after each attack move.
    initpos = Position;

    Parent = parent;
    enemy = _enemy;

    data = _data;
    fightername = data.Name;

    // This key is handed to AttackEffect.StartUp on every hit.
    attackeffect_name = PublicMethod.StringBuild(fightername, "_スタート");

    //戦士がカメラの左側にいたら、外側を向かせて右側にいたら内側を向かせる
    var point = view_camera.WorldToScreenPoint(Position).x < Screen.width / 2 ? -1 : 1;

    var scale = LocalScale;
    // Replaces x with exactly -1 or 1, so any other x magnitude on the object is lost.
    scale.x = point;
    LocalScale = scale;

    speed_rate = 1;

    // Must follow the assignment of data, since SetParams and IntervalReset read it.
    SetParams();

  }

  public virtual void SetParams()
  {
    IntervalReset();

    var levelstring = PublicMethod.StringBuild(data.Name, "_レベル");
    // A level never saved reads as 1, and data.Power takes it zero-based, so level 3 calls
    // data.Power(2).
    var level = PlayerPrefs.GetInt(levelstring, 1);
    Power = data.Power(level - 1);
    // Example: Power 25 and Interval 2 give 12.5, floored to 12; an Interval of 0 makes the
    // decimal division throw.
    Dps = decimal.Floor(Power / (decimal)data.Interval);
  }

  //ダメージを与えた後に一定時間後に次のアクティブステートに移行する
  public void IntervalReset()
  {
    starttime = Time.timeSinceLevelLoad;
    // Float Random.Range includes both ends, so Interval 2 yields a wait between 2.5 and 3.0
    // seconds from the level clock.
    interval = UnityEngine.Random.Range(data.Interval + 0.5f, data.Interval + 1f);
  }

  //移動速度を変更
  public void SpeedUp(float rate)
  {
    // Replaces rather than multiplies the rate; Init sets it back to 1.
    speed_rate = rate;
  }

  public virtual void Run() { }

  //戻った時の演出
  protected virtual void ChangeEffectCrate(Action action)
  {
    // Position is set before StartUp so the pooled effect begins at the fighter, and the callback
    // is passed straight through.
    var chceeffect = ObjectPool.GetGameObject(effect.change).GetComponent<ChangeEffect>();
    chceeffect.Position = Position;
    chceeffect.StartUp(action);
  }

  //攻撃した時の演出
  protected virtual void AttackEffectCrate()
  {
    // Damage is sent before the effect is spawned; EnemyManager.Damage drops it while a transition
    // is running.
    manager.game_manager.enemy_manager.Damage(Power);

    //Enemyの座標にランダムに演出オブジェクトを出現させるように座標を決める
    Vector3 randompoint = Vector3.right * UnityEngine.Random.Range(-0.7f, 0.7f) + Vector3.up * UnityEngine.Random.Range(0f, 2.24f);
    var attackpoint = enemy.position + randompoint;

    //オブジェクトプールはすでに生成されている演出オブジェクトをもう一度使える
    var atkeffect = ObjectPool.GetGameObject(effect.attack).GetComponent<AttackEffect>();
    atkeffect.Position = attackpoint;
    // Forces x and y scale to 2 on every spawn and leaves z as the pooled object has it.
    var scale = atkeffect.LocalScale;
    scale.x = scale.y = 2;
    atkeffect.LocalScale = scale;
    atkeffect.StartUp(attackeffect_name);
  }
}
