/*
 * One pooled character label. OnEnable restores full alpha and clears IsFinish on each reuse.
 * OnAnimationFinish sets IsFinish, which PopupDamageGen waits on.
 */
using UnityEngine;

public class NumberTextScript : BaseObject
{
	[SerializeField]
	private UILabel	label = null;

	public string Text{
		get{return label.text;}
		set{label.text = value;}
	}

	public int Width{
		get{return label.width;}
	}

	public float Alpha{
		get{return label.alpha;}
		set{label.alpha = value;}
	}

	public bool IsFinish{
		get;private set;
	}

	void OnEnable()
	{
		IsFinish = false;
		Alpha = 1;
	}

	void OnAnimationFinish()
	{
		IsFinish = true;
	}
}
