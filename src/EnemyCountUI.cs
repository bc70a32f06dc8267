using UnityEngine;

public class EnemyCountUI : MonoBehaviour {

	#region フィールド

	// エリアの格納
	[SerializeField]
	private GameObject			common_labels	= null;				// カウンターエリア

	// ラベル群
	[SerializeField]
	private UILabel			commoncount_label	 = null;			// お触りカウンター

	[SerializeField]
	private GameObject			retry_button	= null;				// リトライ
	[SerializeField]
	private GameObject			away_button		 = null;			// あきらめる

	#endregion
	
	// Use this for initialization
	void Start () {
	
	}

	#region プロパティ

	/// <summary>
	/// エネミーの現在の数
	/// </summary>

	public int CommonCountLabel{
		// Write-only; the shown count cannot be read back.
		set{commoncount_label.text = value.ToString();}
	}

	/// <summary>
	/// おさわりカウンターの表示状態
	/// </summary>

	public bool CommonCountActive{
		get{return common_labels.activeSelf;}
		set{common_labels.SetActive(value);}
	}

	/// <summary>
	/// ボスのリトライボタンの表示状態
	/// </summary>

	public bool BossRetryActive{
		get{return retry_button.activeSelf;}
		set{retry_button.SetActive(value);}
	}

	/// <summary>
	/// ボスの諦めるボタンの表示状態
	/// </summary>

	public bool BossAwayActive{
		get{return away_button.activeSelf;}
		set{away_button.SetActive(value);}
	}

	#endregion
}
