/*
 * Drives the main game loop as a singleton. It loads saved coins and counters, sets up the enemy,
 * player, UI and fighter managers in order, then each frame runs menus, enemies and the timed
 * power-up. It runs the player and fighters only while no enemy is being destroyed. Coin changes
 * go through AddCoin, which clamps to a fixed cap and to zero, animates the label and refreshes
 * the UI. On pause, quit or destroy it saves to PlayerPrefs with a timestamp, and BackgroundReturn
 * later turns the time away into simulated kills and coins. The isinit flag, set at the end of
 * Start, gates Update, saving and taps, and ads check it after their other conditions.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// ゲームマネージャー
/// </summary>
public class GameManager : Singleton<GameManager>
{
	/// <summary>
	/// 現在所持コインラベル
	/// </summary>
	[SerializeField] private UILabel coin_label;

	/// <summary>
	/// 倍速タップ可背景
	/// </summary>
	[SerializeField] private GameObject tapbg;

	/// <summary>
	/// 妖精たちのメッセージ
	/// </summary>
	[SerializeField] private BaseTextSend guitext;

	[SerializeField] private FairyChoose fairy;

	/// <summary>
	/// マネージャ類
	/// </summary>
	[SerializeField]
	private Manager manager = null;

	/// <summary>
	/// カメラ
	/// </summary>
	[SerializeField]
	private GameCamera camera = null;

	/// <summary>
	/// 初期化終了
	/// </summary>
	private bool isinit = false;

	/// <summary>
	/// 再初期化時待機フラグ
	/// </summary>
	private bool init_interval = false;

	/// <summary>
	/// ポーズフラグ
	/// </summary>
	private bool ispause = false;

	/// <summary>
	/// パワーアップUI
	/// </summary>
	[SerializeField]
	private PowerupUi powerup = null;

	/// <summary>
	/// パワーアップ開始時間
	/// </summary>
	private float powerup_starttime = 0.0f;

	/// <summary>
	/// 増減費量
	/// </summary>
	private decimal _coindiff = 0;

	/// <summary>
	/// 増減判定
	/// </summary>
	private bool _fluctuation = false;

	/// <summary>
	/// Keeps the running label animation so a later AddCoin can stop it before starting a new one.
	/// </summary>
	private IEnumerator coin_fluctuation = null;

	/// <summary>
	/// Set in Awake from the stored first-launch timestamp, and GameTimer counts seconds from it.
	/// </summary>
	private DateTime startup_date = new DateTime();		//起動日時

	private bool adenable = false;							//広告表示
	private int rectangle_rate = 0;							//広告表示レート

	#region 広告アイテム
	/// <summary>
	/// レクタングル広告オブジェクト
	/// </summary>
	[SerializeField] private GameObject rectangle_obj;

	/// <summary>
	/// 広告動画オブジェクト
	/// </summary>
	[SerializeField] private GameObject admovie_obj;
	#endregion

	#region プロパティ
	/// <summary>
	/// ビューカメラコンポーネント
	/// </summary>
	public Camera ViewCamera
	{
		get
		{
			return camera.view;
		}
	}

	/// <summary>
	/// 背景カメラコンポーネント
	/// </summary>
	public Camera BGCamera
	{
		get
		{
			return camera.background;
		}
	}

	public FighterManager fighter_manager
	{
		get
		{
			return manager.fighter;
		}
	}

	public EnemyManager enemy_manager
	{
		get
		{
			return manager.enemy;
		}
	}
	#endregion

	#region ゲッター・セッター
	public decimal Coin
	{
		get;
		private set;
	}

	public decimal TotalCoin
	{
		get;
		private set;
	}

	public decimal GameTimer
	{
		get;
		private set;
	}

	public decimal TapCount
	{
		get;
		private set;
	}
	#endregion

	/// <summary>
	/// ゲームマネージャー管理クラス
	/// </summary>
	[Serializable]
	public class Manager
	{
		public EnemyManager enemy = null;
		public FighterManager fighter = null;
		public Player player = null;
		[NonSerialized] public UIManager ui_manager = null;
	}

	[Serializable]
	public class GameCamera
	{
		public Camera view = null;
		public Camera background = null;
	}

	/// <summary>
	/// パワーアップUI
	/// </summary>
	[Serializable]
	public class PowerupUi
	{
		[SerializeField] private GameObject obj = null;
		[SerializeField] private UILabel logo_label = null;
		[SerializeField] private UILabel timer_label = null;
		[SerializeField] private UISprite slider = null;
		[SerializeField] private Animation sendlabel_anima = null;
		[SerializeField] private UILabel sendlabel = null;

		private float _timer = 0;

		/// <summary>
		/// アクティブ化フラグ
		/// </summary>
		public bool IsActive
		{
			set
			{
				obj.SetActive(value);
			}

			get
			{
				return obj.activeSelf;
			}
		}

		/// <summary>
		/// 持続時間文字
		/// ###,###,###形式の指定はできない
		/// </summary>
		public float TimerLabel
		{
			set
			{
				_timer = value;
				timer_label.text = _timer.ToString("00.00");
			}

			get
			{
				return _timer;
			}
		}

		/// <summary>
		/// スライダー
		/// </summary>
		public float Slider
		{
			set
			{
				slider.fillAmount = value;
			}

			get
			{
				return slider.fillAmount;
			}
		}

		/// <summary>
		/// ロゴラベル
		/// </summary>
		public string LogoLabel
		{
			set
			{
				logo_label.text = value;
			}

			get
			{
				return logo_label.text;
			}
		}

		/// <summary>
		/// 送信アニメーションラベル
		/// </summary>
		public string SendLabel
		{
			set
			{
				sendlabel.text = value;
			}
		}

		/// <summary>
		/// 送信アニメーションフラグ
		/// </summary>
		public bool SendAnimation
		{
			set
			{
				if (value)
				{
					sendlabel_anima.Play();
				}
				else
				{
					sendlabel_anima.Stop();
				}
			}

			get
			{
				return sendlabel_anima.isPlaying;
			}
		}
	}

	private void Awake()
	{
		isinit = false;

		tapbg.SetActive(true);

		if(!GameDataExtension.IsLoad)
		{
			GameDataExtension.Load();
		}

		// The key is written only when it is missing, so later launches reuse it and GameTimer
		// measures from the first launch, not from this session.
		if(!PlayerPrefs.HasKey("起動日"))
		{
			PlayerPrefs.SetString("起動日", DateTime.Now.ToBinary().ToString());
		}

		string _startup = PlayerPrefs.GetString("起動日");
		long _longtime = 0;
		// If parsing fails, _longtime stays 0 and FromBinary(0) gives DateTime's minimum value.
		long.TryParse(_startup, out _longtime);
		startup_date = DateTime.FromBinary(_longtime);
	}

	/// <summary>
	/// Start runs as a coroutine. Saved data loads and Init runs behind the loading indicator, then
	/// the fade-in plays, the pool is checked and the first stage is entered. isinit is set only
	/// after all of this, so Update and taps do nothing until then.
	/// </summary>
	private IEnumerator Start()
	{
		manager.ui_manager = Singleton<UIManager>.Instance;
		
		FadeManager.LoadingStart();

		UserDataLoad();

		yield return StartCoroutine(Init());
		FadeManager.LoadingStop();
		yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly());
		ObjectPool.PoolCheck();
		yield return StartCoroutine(enemy_manager.INextStage(false));
		
		isinit = true;
	}

	private void GCCleaner()
	{
		GC.Collect();
	}

	private void UserDataLoad()
	{
		// Counters are stored as strings because PlayerPrefs has no decimal type. A missing or
		// unparsable value gives 0.
		string _totalcoin = PlayerPrefs.GetString("総コイン", "0");
		decimal _result = 0;
		decimal.TryParse(_totalcoin, out _result);
		Coin = _result;
		coin_label.text = PublicMethod.UnitConvert(Coin);

		string _totalcoin2 = PlayerPrefs.GetString("累計コイン", "0");
		_result = 0;
		decimal.TryParse(_totalcoin2, out _result);
		TotalCoin = _result;

		string _tapcount = PlayerPrefs.GetString("タップカウント", "0");
		_result = 0;
		decimal.TryParse(_tapcount, out _result);
		TapCount = _result;

		adenable = PlayerPrefs.GetString("adEnable", "adoff") == "adon";
		adenable = true;
		rectangle_rate = PlayerPrefs.GetInt("actadratemenu", 5);
	}

	private void UserDataSave()
	{
		PlayerPrefs.SetString("総コイン", Coin.ToString());
		PlayerPrefs.SetString("累計コイン", TotalCoin.ToString());
		PlayerPrefs.SetString("タップカウント", TapCount.ToString());
		enemy_manager.DataSave();
		Debug.Log("セーブ完了");
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <returns></returns>
	private IEnumerator Init()
	{
		// Order matters: the player needs the enemy manager's enemy parent, so it starts after
		// enemy_manager.Init. Fighters start last, and only then does BackgroundReturn read their
		// DPS.
		enemy_manager.Init(Instance);
		manager.player.Init(Instance, enemy_manager.CacheEnemyParent);
		manager.ui_manager.Init();

		yield return StartCoroutine(manager.fighter.Init(Instance));
		
		BackgroundReturn();

		yield return null;
	}

	private void Update()
	{
		if(!isinit) return;

		TotalTime();

		//開いているメニューがあればメニューを稼働する
		if(manager.ui_manager.MenuActive)
		{
			manager.ui_manager.Run();
		}

		enemy_manager.Run();

		//パワーアップ処理
		if(IsPowerup)
		{
			// A power-up lasts 10 seconds. At 2.5 s elapsed the label shows 07.50 and the slider
			// 0.75, and at 10 s TemporaryEnd ends it.
			float _nowpowertime = Time.timeSinceLevelLoad - powerup_starttime;
			powerup.TimerLabel = 10 - _nowpowertime;
			powerup.Slider = 1 - _nowpowertime / 10.0f;

			if(_nowpowertime >= 10)
			{
				TemporaryEnd();
			}
		}


		// While an enemy is being destroyed, the player and fighters are skipped. The flag ensures
		// the fighter intervals are reset once, on the first frame after.
		if(enemy_manager.IsDestroy)
		{
			if(!init_interval)
			{
				init_interval = true;
			}
			return;
		}
		else
		{
			if(init_interval)
			{
				init_interval = false;
				fighter_manager.IntervalReset();
			}
		}

		manager.player.Run();
		fighter_manager.Run();
	}

	private void TotalTime()
	{
		TimeSpan _nowtime = DateTime.Now - startup_date;
		GameTimer = (decimal)_nowtime.TotalSeconds;
	}

	/// <summary>
	/// フォーカスが当たり無くなった場合に呼ばれる
	/// </summary>
	/// <param name="pauseStatus"></param>
	private void OnApplicationPause(bool pauseStatus)
	{
		// ispause absorbs repeated pause or resume notices, so the save and the resume handling
		// run once per transition.
		if(pauseStatus)
		{
			if(!ispause)
			{
				ispause = true;

				if(isinit)
				{
					UserDataSave();
					PlayerPrefs.SetString("バックグラウンド時間", System.DateTime.Now.ToBinary().ToString());
				}
			}
		}
		else
		{
			if(ispause)
			{
				ispause = false;

				if(manager.ui_manager.MenuActive)
				{
					manager.ui_manager.OnMenuClose();
				}

				// An empty name closes the ad panels without the cancel sound.
				OnRectangleClose(string.Empty);
				OnAdMovieClose(string.Empty);
				BackgroundReturn();
				InterstitialShow();
			}
		}
	}

	/// <summary>
	/// コインを加減算する
	/// </summary>
	/// <param name="addcoin"></param>
	public void AddCoin(decimal addcoin)
	{
		// A change that would drop the balance below zero is refused, leaving the coins and the
		// label unchanged. For example, Coin 100 with addcoin -150 does nothing.
		decimal _nowcoinvalue = this.Coin + addcoin;
		if(_nowcoinvalue < 0) return;

		if(coin_fluctuation != null) StopCoroutine(coin_fluctuation);
		coin_fluctuation = ICoinFluctuation(this.Coin, addcoin);
		StartCoroutine(coin_fluctuation);

		if(addcoin > 0)
		{
			// Only gains count toward TotalCoin, so spending lowers Coin but not the lifetime
			// total.
			TotalCoin += addcoin;
			if(TotalCoin >= 1241513983370409800542101M)
			{
				TotalCoin = 1241513983370409800542101M;
			}
		}

		this.Coin += addcoin;
		// Coin is clamped to the same cap that TotalCoin and ICoinFluctuation use.
		if(this.Coin >= 1241513983370409800542101M)
		{
			//999百溝 	： 	1241513983370409800542101
			this.Coin = 1241513983370409800542101M;
		}
		else
		if(this.Coin <= 0)
		{
			this.Coin = 0;
		}

		manager.ui_manager.UpDateContents(Coin);
		fairy.Choose(3);
	}

	/// <summary>
	/// バックグラウンド時の報酬
	/// </summary>
	private void BackgroundReturn()
	{
		fairy.Choose(50);

		// Floors the seconds since the saved background time. The reward applies only if a
		// timestamp exists, fighter DPS is positive, no boss fight is on, and at least 300 seconds
		// have passed.
		string _str = PlayerPrefs.GetString("バックグラウンド時間");
		long _lonng = 0;
		decimal _result = 0;
		bool _calc = false;
		bool _get = false;
		if(long.TryParse(_str, out _lonng))
		{
			_get = true;
			DateTime _date = DateTime.FromBinary(_lonng);
			TimeSpan _timespan = DateTime.Now - _date;
			Debug.Log(System.DateTime.Now + "/" + _date);
			_result = (decimal)Math.Floor(_timespan.TotalSeconds);

			if(_result >= 300)
			{
				_calc = true;
			}
		}

		Debug.Log("経過時間----->" + _result);

		if(!PlayerPrefs.HasKey("バックグラウンド時間") ||					//記録が在るか
			fighter_manager.DPS <= 0 ||										//DPSが有るか
			enemy_manager.IsBoss ||											//ボス戦中か
			!_calc															//300秒以上経過しているか
		)
		{
			return;
		}

		if(_get)
		{
			//報酬に使われるDPS
			decimal _bdps = decimal.Ceiling(fighter_manager.DPS * _result / 30);

			Debug.Log("秒/ダメージ--->" + _result + "/" + _bdps);

			int _chapter = enemy_manager.ChapterNumber;
			int _section = enemy_manager.SectionNumber;
			int _commonid = enemy_manager.CommonNowNumber;
			// Indexes data with ChapterNumber as 1-based and SectionNumber as 0-based.
			Data.EnemyData.Data[] _data = GameDataExtension.Data.EnemyDatas.Chapter[_chapter - 1].Section[_section].Commons;

			decimal _getcoin = 0;				//獲得コイン
			bool _overboss = false;
			int _ramdom = _commonid;

			if(!enemy_manager.BossUndestroy)
			{
				// Spends the budget on commons in order from the current one, adding each one's
				// coins. When the index reaches the last common, _overboss is set, one random
				// common is picked, and every later kill repeats that enemy. The loop stops when
				// the budget cannot cover the current life. For example, budget 240 against lives
				// of 100 gives two kills with 40 left.
				while(_bdps >= 0)
				{
					if(_ramdom >= _data.Length - 1 && !_overboss)
					{
						_overboss = true;
						_ramdom = UnityEngine.Random.Range(0, _data.Length);
					}
				
					if(_bdps >= _data[_ramdom].Life)
					{
						_bdps -= _data[_ramdom].Life;
						if(_bdps >= 0)
						{
							_getcoin += _data[_ramdom].GetCoin;
							if(!_overboss)
							{
								_ramdom++;
							}
						}
						else
						{
							_bdps = 0;
						}
					}
					else
					{
						break;
					}
				}

				// Writes back the reached index and stores _overboss in BossUndestroy.
				enemy_manager.CommonNowNumber = _ramdom;
				enemy_manager.BossUndestroy = _overboss;
			}
			else
			{
				// Each kill here subtracts the current enemy's life and then draws a random common
				// whose coins are added. So the life and the reward can come from different
				// entries.
				while(_bdps >= 0)
				{
					if(_bdps >= _data[_ramdom].Life)
					{
						_bdps -= _data[_ramdom].Life;
						if(_bdps >= 0)
						{
							_ramdom = UnityEngine.Random.Range(0, _data.Length);
							_getcoin += _data[_ramdom].GetCoin;
						}
						else
						{
							_bdps = 0;
						}
					}
					else
					{
						break;
					}
				}

				enemy_manager.CommonNowNumber = _ramdom;
			}

			// The leftover budget, smaller than the next life, is dealt as damage to the freshly
			// set-up common enemy.
			enemy_manager.InitCommonEnemy();
			enemy_manager.Damage(_bdps);
			
			if(_getcoin > 0)
			{
				enemy_manager.CoinCreate(_getcoin);

				// Shows the earned amount in a fairy message under the saved user name.
				string _text = PublicMethod.StringBuild(PlayerPrefs.GetString("ユーザー名", "主人公"), "がいない間、\nお金を", PublicMethod.UnitConvert(_getcoin), "円稼いでおいたぜ！\nさぁ、一緒に倒そうぜ！！");
							
				guitext.TextLabel = _text;
				guitext.IsActive = true;
			}
		}
	}

	/// <summary>
	/// 妖精ボタン押下時
	/// </summary>
	public void FairyCoin()
	{
		// Spawns a random coin amount from the enemy manager and announces it.
		decimal _random = enemy_manager.GetRandomCoin();
		enemy_manager.CoinCreate(_random);
		
		string _text = PublicMethod.StringBuild("ホッホッホッホッホッホ\n",
								"わしは非リア充の妖精じゃ。\n",
								PlayerPrefs.GetString("ユーザー名", "主人公"), "に", PublicMethod.UnitConvert(_random), "円やろう〜");
		
		guitext.TextLabel = _text;
		guitext.IsActive = true;
	}

	#region パワーアップ
	/// <summary>
	/// パワーアップ発動中か
	/// </summary>
	public bool IsPowerup
	{
		get;
		set;
	}

	/// <summary>
	/// パワーアップ
	/// </summary>
	public void PowerUp()
	{
		// Only one power-up runs at a time. A request while one is active is ignored, not
		// extended.
		if(IsPowerup) return;

		decimal _power = 1.5M;
		powerup.LogoLabel = PublicMethod.StringBuild("タップ攻撃", _power, "倍");
		powerup.SendLabel = powerup.LogoLabel;

		powerup_starttime = Time.timeSinceLevelLoad;
		IsPowerup = true;

		manager.player.PowerUp(_power);
		powerup.SendAnimation = true;
		powerup.IsActive = true;
	}

	/// <summary>
	/// 攻撃速度アップ
	/// </summary>
	public void SpeedUp()
	{
		if(IsPowerup) return;
		
		float _speedup = 2.0f;
		powerup.LogoLabel = "攻撃スピード倍速";
		powerup.SendLabel= powerup.LogoLabel;
		
		powerup_starttime = Time.timeSinceLevelLoad;
		IsPowerup = true;
		
		fighter_manager.SpeedUp(_speedup);
		powerup.SendAnimation = true;
		powerup.IsActive = true;
	}

	/// <summary>
	/// パワーアップ終了
	/// </summary>
	private void TemporaryEnd()
	{
		IsPowerup = false;

		// Sets both multipliers back to 1, whichever power-up started.
		manager.player.PowerUp(1);
		fighter_manager.SpeedUp(1.0f);
		powerup.IsActive = false;
	}
	#endregion

	/// <summary>
	/// コイン増減メソッド
	/// </summary>
	/// <returns></returns>
	private IEnumerator ICoinFluctuation(decimal nowcoin, decimal addcoin)
	{
		decimal _coin = nowcoin + addcoin;
		if(_coin >= 1241513983370409800542101M)
		{
			_coin = 1241513983370409800542101M;
		}
		else
		if(_coin <= 0)
		{
			_coin = 0;
		}

		float _interval = 0.5f;
		float _addtime = 0;

		// A change of exactly 1 updates the label at once. Any other amount animates over 0.5
		// seconds.
		if(addcoin == 1)
		{
			coin_label.text = PublicMethod.UnitConvert(_coin);
			yield break;
		}

		while(_addtime <= _interval)
		{
			_addtime += Time.deltaTime;
			// Lerps from the old to the new balance by elapsed/0.5. For example, 0.25 s into
			// 100→300 shows 200. Mathf.Lerp clamps t to 1, so the last frame shows the target.
			decimal _textcoin = (decimal)Mathf.Lerp((float)nowcoin, (float)_coin, _addtime / _interval);
			coin_label.text = PublicMethod.UnitConvert(Math.Floor(_textcoin));

			yield return null;
		}
	}

	/// <summary>
	/// スクリーンタップ時
	/// </summary>
	public void OnScreenTap()
	{
		// Before init or during enemy destruction, taps are neither handled nor counted.
		if(!isinit || enemy_manager.IsDestroy)
		{
			return;
		}
		TapCount++;
		manager.player.ScreenTap();
	}

	#region ボタン系押下
	/// <summary>
	/// ボスリトライボタン
	/// </summary>
	public void OnBossRetry()
	{
		enemy_manager.BossRetry();
	}
	
	/// <summary>
	/// ボスから離れるボタン
	/// </summary>
	public void OnBossAway()
	{
		enemy_manager.BossAway();
	}
	
	/// <summary>
	/// 次のボスへ挑むボタン
	/// </summary>
	public void OnNextButton()
	{
		enemy_manager.NextButton();
	}
	#endregion
	
	/// <summary>
	/// アプリケーション終了時
	/// </summary>
	private void OnApplicationQuit()
	{
		// Saves the same way as on pause, so the next BackgroundReturn can measure the time away.
		if(isinit)
		{
			UserDataSave();
			PlayerPrefs.SetString("バックグラウンド時間", System.DateTime.Now.ToBinary().ToString());
		}
	}
	
	
	private void OnDestroy()
	{
		if(isinit)
		{
			UserDataSave();
			PlayerPrefs.SetString("バックグラウンド時間", System.DateTime.Now.ToBinary().ToString());
		}
	}

	#region 広告表示各所
	/// <summary>
	/// インタースティシャル表示
	/// </summary>
	private void InterstitialShow()
	{
		// Skipped during pause, a boss fight or enemy destruction, before init, when ads are off,
		// or while a rectangle or movie panel is open.
		if(ispause || enemy_manager.IsBoss || enemy_manager.IsDestroy)
		{
			return;
		}

		if(!isinit) return;
		if(!adenable) return;

		if(!rectangle_obj.activeSelf && !admovie_obj.activeSelf)
		{
			if(Singleton<AdManager>.Instance != null)
			{
				Singleton<AdManager>.Instance.InterstitialShow();
			}
		}
	}

	/// <summary>
	/// メニュー閉じた時の広告挙動
	/// </summary>
	public void OnMenuCloseAd()
	{
		if(ispause || enemy_manager.IsDestroy)
		{
			return;
		}

		if(!isinit) return;
		if(!adenable) return;

		// Opens the rectangle ad with probability rectangle_rate in 10, so the default of 5 gives
		// 50%. Otherwise the fairy speaks instead.
		if(!rectangle_obj.activeSelf && !admovie_obj.activeSelf && UnityEngine.Random.Range(0, 10) < rectangle_rate)
		{
			rectangle_obj.SetActive(true);
			if(Singleton<AdManager>.Instance != null)
			{
				Debug.Log("レクタングル表示");
				Singleton<AdManager>.Instance.AdHideIcon();
				Singleton<AdManager>.Instance.AdShowBigBanner();
			}
		}
		else
		{
			fairy.Choose(30);
		}
	}

	/// <summary>
	/// レクタングル画面_閉じる
	/// </summary>
	public void OnRectangleClose(string objname)
	{
		if(!rectangle_obj.activeSelf)
		{
			return;
		}


		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.AdHideBigBanner();
			Singleton<AdManager>.Instance.AdShowIcon();
		}

		// A non-empty name means a button closed the panel, so the cancel sound plays. The resume
		// path passes an empty name.
		if(!string.IsNullOrEmpty(objname))
		{
			AudioController.Play("キャンセル");
		}
		
		rectangle_obj.SetActive(false);
		fairy.Choose(10);
	}

	/// <summary>
	/// 広告動画_開き始め
	/// </summary>
	public void OnAdMovieOpen()
	{
		AudioController.Play("決定");
	}

	/// <summary>
	/// 広告動画_閉じる
	/// </summary>
	public void OnAdMovieClose(string objname)
	{
		if(!admovie_obj.activeSelf)
		{
			return;
		}
		
		if(!string.IsNullOrEmpty(objname))
		{
			AudioController.Play("キャンセル");
		}

		admovie_obj.SetActive(false);
	}
	#endregion
}
