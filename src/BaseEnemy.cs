using UnityEngine;
using System.Collections;

/// <summary>
/// 敵の基底クラス
/// </summary>

public class BaseEnemy : BaseObject
{
	// エネミーマネージャーへの参照
	protected EnemyManager	manager	 = null;

	// テクスチャ
	[SerializeField]
	protected SpriteRenderer	texture	= null;

	// データ参照用
	protected Data.EnemyData.Data	data = null;

	#region プロパティ

	/// <summary>
	/// データネーム
	/// </summary>

	public string EnemyName{get;private set;}

	/// <summary>
	/// 現在の体力取得
	/// </summary>

	public decimal Life{get;protected set;}

	/// <summary>
	/// テクスチャ取得セット
	/// </summary>

	public SpriteRenderer Texture { get { return texture; } set { texture = value; } }

	/// <summary>
	/// テクスチャ表示状態取得セット
	/// </summary>
	
	public bool IsSpriteActive{
		get{return texture.enabled;}
		set{texture.enabled = value;}
	}

	#endregion


	#region Unity関数

	protected virtual void Awake()
	{
		base.Awake();
	}

	#endregion

	#region 親子関係

	/// <summary>
	/// 初期化(EnemyManagerの実体化後に行われている)
	/// </summary>
	/// <param name="_manager">EnemyManager</param>
	/// <param name="_data">各エネミーのデータ</param>

	public void Init(EnemyManager _manager, Data.EnemyData.Data _data)
	{
		// The manager must be set before any damage, since DamageCheck reports through it.
		manager = _manager;
		data = _data;

		texture.sprite = data.Texture;
		EnemyName = data.Name;
		Life = data.Life;
	}

	/// <summary>
	/// 継承用の移動処理
	/// </summary>

	protected virtual void Run()
	{
	}

	/// <summary>
	/// 継承用トリガーに入った時の処理
	/// </summary>

	protected virtual void OnTriggerStay2D(Collider2D other)
	{

	}
	#endregion

	/// <summary>
	/// ダメージチェック
	/// </summary>
	/// <param name="damage">ダメージ量 </param>

	public void DamageCheck(decimal damage)
	{
		// Life can go negative here; it is clamped to 0 below before defeat handling.
		Life -= damage;
		manager.UIUpdate(Life);

		// 倒した(体力が0
		if(Life <= 0)
		{
			Life = 0;
			manager.UIUpdate(Life);
			// Disabling the collider stops further hits from calling Destroyed again.
			collider2D.enabled = false;
			manager.Destroyed(data.Type);
		}
	}

	/// <summary>
	/// 体力バー更新
	/// </summary>

	private void BarUpdate()
	{

	}

	/// <summary>
	/// Sprite表示オブジェクトのアルファセットとObjectのOn/Off
	/// </summary>
	/// <param name="_active">アクティブ状態</param>
	/// <param name="interval">完了までの秒数</param>

	public IEnumerator ISetAlpha(bool _active, float interval = 1)
	{
		// 秒数セット
		float starttime = Time.timeSinceLevelLoad;

		// 経過時間取得(Ex。0表示->1表示するときは0からスタート
		float diff = Time.timeSinceLevelLoad - starttime;

		// 最大、最小値をセット
		float min = _active ? 0 : 1;
		// Fading in goes 0 to 1, fading out goes 1 to 0.
		float max = _active ? 1 : 0;

		// Active on
		if(!texture.enabled)
		{
			// The sprite must be enabled during the fade so the alpha change is visible.
			texture.enabled = true;
		}

		// The last pass uses a ratio a little over 1, which Lerp clamps, so the final alpha is
		// exactly the target.
		while(diff <= interval)
		{
			// 進捗状況を取得
			diff = Time.timeSinceLevelLoad - starttime;

			// アルファセット
			float alpha = Mathf.Lerp(min, max, diff / interval);
			MyException.SetColor(texture, alpha);

			yield return null;
		}

		// The collider turns on only after the fade in completes, so a half-visible enemy cannot
		// be hit.
		if(_active)
		{
			// コライダーを有効状態に
			CacheGameObject.collider2D.enabled = true;
		}
		else
		{
			// スプライトを非表示化
			texture.enabled = false;
		}

		yield return null;
	}
}
