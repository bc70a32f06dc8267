using UnityEngine;

public class GameSetting : ScriptableObject
{
	/// <summary>
	/// ファイター
	/// </summary>
	[SerializeField]
	private Data.FighterData ファイター;

	/// <summary>
	/// エネミー
	/// </summary>
	[SerializeField]
	private Data.EnemyData 敵;

	public Data.FighterData FiterDatas
	{
		get
		{
			return ファイター;
		}
	}

	public Data.EnemyData EnemyDatas
	{
		get
		{
			return 敵;
		}
	}

	/// <summary>
	/// Runs both Init methods whenever the asset is enabled, and the Init context menu can run them
	/// by hand. This sets the level labels and chapter names.
	/// </summary>
	private void OnEnable()
	{
		Init();
	}

	/// <summary>
	/// 最初の初期化
	/// </summary>
	[ContextMenu("Init")]
	private void Init()
	{
		FiterDatas.Init();
		EnemyDatas.Init();
	}
}
