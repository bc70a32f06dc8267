/*
 * Saves both callbacks and plays the inspector-named Animator state. Completed calls
 * AnimationCompleted.
 */
using UnityEngine;
using System;

public class SlashSub : AnimatorCompleted2DToPool
{
	[SerializeField]
	private				string	anima_name	 = null;

	public override void StartUp(Action animaend =null, Action subeffect = null)
	{
		this.AnimaEnd	 = animaend;
		this.subevent = subeffect;

		anima.Play(anima_name);
	}

	protected void Completed()
	{
		this.AnimationCompleted();
	}
}
