/*
 * Runs a pooled coin that flies out on Init, settles under gravity, then drifts to a target and
 * pays its value to GameManager. OnCollisionStay2D drives the state while the body sleeps. The
 * first contact with IsCoinMove set records a start time and turns gravity off. Contact at least
 * one second later starts ITargetMove, and the move flag lets it start only once. Both collection
 * paths, reaching the target or OnCoinTap, play the sound, spawn the effect, reset the flags, add
 * the coin and return the object to the pool.
 */
using UnityEngine;
using System.Collections;
using System;

public class Coin : BaseObject
{
	/// <summary>
	/// 自身の価値
	/// </summary>
	public decimal Value
	{
		get;
		private set;
	}

	/// <summary>
	/// リジッドボディ
	/// </summary>
	[SerializeField]
	private Rigidbody2D body = null;

	/// <summary>
	/// 発射エフェクトプレハブ
	/// </summary>
	[SerializeField] private GameObject effect_prefab = null;

	/// <summary>
	/// 開始フラグ
	/// </summary>
	private bool isstart = false;

	/// <summary>
	/// 移動フラグ
	/// </summary>
	private bool move = false;

	/// <summary>
	/// 待機時間
	/// </summary>
	private float waittime = 0;

	/// <summary>
	/// ターゲット
	/// </summary>
	private Transform target = null;

	/// <summary>
	/// 敵のマネージャー
	/// </summary>
	private EnemyManager enemy_manager;
	
	protected override void Awake()
	{
		base.Awake();
		enemy_manager = Singleton<GameManager>.Instance.enemy_manager;
	}
	
	/// <summary>
	/// Call this each time the coin is taken from the pool, since it resets the value, target, wait
	/// time and gravity. isstart and move are reset only by the two collection paths.
	/// </summary>
	public void Init(Transform parent, Transform point, decimal value)
	{
		Value = value;
		target = point;
		waittime = 0;
		body.gravityScale = 1.0f;
		SetTransForm(parent, Vector3.zero);

		// Both branches below overwrite this value. Either way the upward speed is 1 and the
		// sideways speed is 0.5 to 1.5, left or right with even odds, because Range(0, 10) < 5 is
		// true for 0 to 4.
		Vector3 _force = Vector3.up + Vector3.right * 1;
		if(UnityEngine.Random.Range(0, 10) < 5)
		{
			float _rand = UnityEngine.Random.Range(-1.5f, -0.5f);
			_force = Vector3.up + Vector3.right * _rand;
		}
		else
		{
			float _rand = UnityEngine.Random.Range(0.5f, 1.5f);
			_force = Vector3.up + Vector3.right * _rand;
		}

		body.velocity = _force;
	}

	private void OnCollisionStay2D(Collision2D collision2D)
	{
		if(!body.IsAwake())
		{
			if(!isstart)
			{
				if(enemy_manager.IsCoinMove)
				{
					isstart = true;
					waittime = Time.timeSinceLevelLoad;
				
					body.gravityScale = 0.0f;
				}
			}
			else
			{
				float _time = Time.timeSinceLevelLoad - waittime;
				if(_time >= 1 && !move)
				{
					move = true;

					StartCoroutine("ITargetMove");
				}
			}
		}
	}

	/// <summary>
	/// ターゲットへ向かい移動する
	/// </summary>
	/// <returns></returns>
	private IEnumerator ITargetMove()
	{
		// Ends as soon as the coin rises above the target's height, and steps pause while
		// IsCoinMove is false. Each frame moves 0.2 * 10 = 2 units per second toward the target.
		while(Position.y <= target.position.y)
		{
			if(enemy_manager.IsCoinMove)
			{
				Vector3 _dir = (target.position - Position).normalized * 0.2f;
				Position += _dir * Time.deltaTime * 10;
			}
			
			yield return null;
		}
		
		AudioController.Play("コイン");
		EffectCreate(false);

		move = false;
		isstart = false;
		Singleton<GameManager>.Instance.AddCoin(Value);
		ObjectPool.ReleaseGameObject(CacheGameObject);
	}

	/// <summary>
	/// コイン押下時
	/// </summary>
	public void OnCoinTap()
	{
		AudioController.Play("コイン");
		EffectCreate(true);
		move = false;
		isstart = false;
		Singleton<GameManager>.Instance.AddCoin(Value);
		ObjectPool.ReleaseGameObject(CacheGameObject);
	}

	/// <summary>
	/// エフェクトを生成する
	/// </summary>
	/// <param name="scale"></param>
	private void EffectCreate(bool scale)
	{
		GameObject _effect = NGUITools.AddChild(Parent.gameObject, effect_prefab);
		CoinGetEffect _gete = _effect.GetComponent<CoinGetEffect>();
		_gete.StartUp(Position);
		// Only tapped coins get the 1.5x effect, with z kept at 1.
		if(scale)
		{
			Vector3 _locals = Vector3.one * 1.5f;
			_locals.z = 1;
			_gete.LocalScale = _locals;
		}
	}
}
