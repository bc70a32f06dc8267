/*
 * Controls the player character. Each screen tap plays one of six attack animations, spawns a hit
 * effect near the enemy and deals Power times the current boost to the enemy, and Run shows the
 * damage dealt per second. Init must run first: it reads fighter data entry 0 and the saved level,
 * and OnSetParams computes Power and Dps from them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : BaseObject
{
	[SerializeField] private SpriteRenderer texture;
	[SerializeField] private Animator anim;

	[SerializeField]	private GameObject attack_prefab;

	[SerializeField]	private UILabel dps_label;
	[SerializeField]	private UILabel dpslogo_label;
	[SerializeField]	private PopupDamageGen popup;
	
	private GameManager game_manager;
	private Transform enemy;
	private List<string> animaname_list = new List<string> ();
	private int count = 0;
	private Data.FighterData.Data data;
	
	public decimal Power {
		get;
		private set;
	}
	public decimal Dps {
		get;
		private set;
	}

	private decimal sum_power = 0;
	private float starttime = 0;

	private decimal powerup_rate = 0;

	public void Init(GameManager _manager, Transform enemypositon)
	{
		dpslogo_label.text = PlayerPrefs.GetString ("ユーザー名", "あなた");

		powerup_rate = 1;

		game_manager = _manager;
		enemy = enemypositon;
		data = GameDataExtension.Data.FiterDatas.Datas[0];

		OnSetParams ();
	}

	public	void	OnSetParams()
	{
		string key = PublicMethod.StringBuild(this.data.Name, "_レベル");
		int level = PlayerPrefs.GetInt(key, 1);
		// The saved level is 1-based and the table is 0-based, so level 3 reads Power(2). Dps
		// floors Power per interval: Power 25 with Interval 2 gives 12. An Interval of 0 makes the
		// division throw.
		Power = data.Power(level - 1);
		Dps = decimal.Floor(Power / (decimal)data.Interval);
	}

	#region INPUT EVENT

	public	void	PowerUp(decimal rate)
	{
		// Zero or negative rates fall back to 1, so the boost never zeroes or flips the damage.
		powerup_rate = rate;
		if (powerup_rate <= 0)
			powerup_rate = 1;
	}

	/// <summary>
	/// 画面をタップしたときのイベント処理
	/// </summary>
	public	void	ScreenTap()
	{
		// Each drawn name is removed, and the list is refilled only when empty, so all six
		// animations play once before any repeats.
		if (animaname_list.Count == 0) {
			animaname_list.Add ("右パンチ");
			animaname_list.Add ("左パンチ");
			animaname_list.Add ("右アッパー");
			animaname_list.Add ("左アッパー");
			animaname_list.Add ("右キック");
			animaname_list.Add ("左キック");
		}

		AudioController.Play ("攻撃");

		// アニメーション
		int rand_index = Random.Range (0, animaname_list.Count);
		string animaname = animaname_list [rand_index];
		animaname_list.Remove (animaname);
		anim.Play (animaname);

		// エフェクト
		AttackEffect ();

		// 敵にダメージ
		decimal enemy_damage = Power * powerup_rate;
		game_manager.enemy_manager.Damage(enemy_damage);
		popup.Popup(game_manager.ViewCamera.WorldToScreenPoint(enemy.position), PublicMethod.UnitConvert(enemy_damage));
		// The damage accumulates until Run reports it and resets the sum.
		sum_power += enemy_damage;
	}

	#endregion

	#region UPDATE EVENT

	public	void	Run()
	{
		// starttime begins at 0, so the first report comes one second after level load. A window
		// can run past a second on slow frames; the sum is shown without scaling, rounded up.
		if (Time.timeSinceLevelLoad - starttime >= 1.0f) {
			starttime = Time.timeSinceLevelLoad;
			decimal decimal_power = sum_power / 1;
			sum_power = 0;
			dps_label.text = PublicMethod.UnitConvert (decimal.Ceiling(decimal_power));
		}
	}

	#endregion
	
	/// <summary>
	/// 攻撃エフェクト作成
	/// </summary>
	private void AttackEffect()
	{
		// The hit point lies up to 0.69 left or right of the enemy and 0.6 to 2.24 above it. x and
		// y share one random scale from 1 to 2, and z keeps its scale.
		Vector3 range = (Vector3.right * Random.Range (-0.69f, 0.69f)) + (Vector3.up * Random.Range (0.6f, 2.24f));
		Vector3 atkpoint = enemy.position + range;
		AttackEffect attack = ObjectPool.GetGameObject (attack_prefab).GetComponent<AttackEffect> ();

		attack.Position = atkpoint;
		Vector3 localscale = attack.LocalScale;
		localscale.x = localscale.y = Random.Range (1.0f, 2.0f);
		attack.LocalScale = localscale;
		attack.StartUp ("タップ_スタート");
	}
}
