using UnityEngine;
using System;

/// <summary>
/// アニメーションが終わるとプールに戻るエフェクト
/// </summary>
public class EffectPool : BaseObject
{
	/// <summary>
	/// 終了時に呼ぶ処理
	/// </summary>
	protected Action animaend;

	/// <summary>
	/// Called by the clip's last event: the end action runs, then the effect goes back to the pool.
	/// </summary>
	public void AnimationCompleted()
	{
		Action _end = animaend;
		animaend = null;
		ObjectPool.ReleaseGameObject(CacheGameObject);

		if(_end != null)
		{
			_end.Invoke();
		}
	}
}

/// <summary>
/// Animatorで再生してプールに戻るエフェクト
/// </summary>
public class AnimatorCompleted2DToPool : EffectPool
{
	[SerializeField]
	protected Animator anima = null;

	protected Action subevent;

	protected Action AnimaEnd
	{
		get { return animaend; }
		set { animaend = value; }
	}

	public virtual void StartUp(Action animaend = null, Action subeffect = null)
	{
		AnimaEnd = animaend;
		subevent = subeffect;
	}

	/// <summary>
	/// 途中のイベントから呼ばれる
	/// </summary>
	protected void SubEvent()
	{
		if(subevent != null)
		{
			subevent.Invoke();
		}
	}
}

/// <summary>
/// 攻撃エフェクト
/// </summary>
public class AttackEffect : AnimatorCompleted2DToPool
{
	/// <summary>
	/// 名前のクリップを再生する
	/// </summary>
	public void StartUp(string animaname)
	{
		AnimaEnd = null;
		anima.Play(animaname);
	}
}

/// <summary>
/// 戦士の入れ替わりエフェクト
/// </summary>
public class ChangeEffect : AnimatorCompleted2DToPool
{
	[SerializeField]
	private string anima_name = null;

	/// <summary>
	/// The action runs when the clip ends.
	/// </summary>
	public void StartUp(Action action)
	{
		AnimaEnd = action;
		anima.Play(anima_name);
	}
}

/// <summary>
/// コイン取得エフェクト
/// </summary>
public class CoinGetEffect : AnimatorCompleted2DToPool
{
	[SerializeField]
	private string anima_name = null;

	public void StartUp(Vector3 world)
	{
		Position = world;
		anima.Play(anima_name);
	}
}
