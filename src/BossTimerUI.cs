using UnityEngine;

public class BossTimerUI : MonoBehaviour
{
	// 表示
	[SerializeField]
	private GameObject			obj			 = null;

	// プログレスバー
	[SerializeField]
	private UIProgressBar			timre_bar		 = null;

	// 数値ラベル
	[SerializeField]
	private UILabel				timer_label		 = null;

	private float				_timer			 = 0;

	#region プロパティ

	/// <summary>
	/// アクティブ状態
	/// </summary>

	public bool IsActive{
		get{return obj.activeSelf;}
		// Showing or hiding always resets the display to a full bar and 30.00 seconds.
		set{TimerBar = 1.0f; TimerLabel = 30.0f; obj.SetActive(value);}
	}

	/// <summary>
	/// バー位置セット
	/// </summary>

	public float TimerBar{
		get{return timre_bar.value;}
		set{timre_bar.value = value;}
	}

	/// <summary>
	/// ラベルに数値をセット
	/// </summary>

	public float TimerLabel{
		get{return _timer;}
		// Shown with two integer and two decimal digits, e.g. 5.5 becomes "05.50".
		set{_timer = value; timer_label.text = _timer.ToString("00.00");}
	}

	#endregion

	// Use this for initialization
	void Start ()
	{
		
	}
}
