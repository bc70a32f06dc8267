/*
 * Runs a boss cut-in. It holds the title, subtitle and cut-in texture, switches the Animator
 * between named states, and fades a background sprite in or out over time. AnimationEnd returns
 * the Animator to its named idle state, resets the cut-in's rotation and scale, and hides every
 * tentyuu texture, so the next play starts from a neutral pose. IFadeStart is a coroutine and only
 * does anything when run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ボス用カットイン
/// </summary>

public class BossCutin : MonoBehaviour {

	[SerializeField]
	private Animator anima = null;

	[SerializeField]
	private UISprite		bg			 = null;

	// タイトルラベル
	[SerializeField]
	private UILabel			title_label	 = null;
	
	// サブタイトル
	[SerializeField]
	private UILabel			subtitle_label	 = null;
	
	// 表示用カットインテクスチャ
	[SerializeField]
	private UITexture		cutin		 = null;
	
	// 天誅テクスチャ
	[SerializeField]
	private UITexture[]		tentyuu		 = null;

	#region プロパティ

	/// <summary>
	/// カットイン
	/// </summary>

	public UITexture Cutin { get { return cutin; } set { cutin = value; } }

	/// <summary>
	/// タイトルテキスト
	/// </summary>

	public string TitleLabel{
		get{return title_label.text;}
		set{title_label.text = value;}
	}

	/// <summary>
	/// サブタイトルテキスト
	/// </summary>
	
	public string SubTitleLabel{
		get{return subtitle_label.text;}
		set{subtitle_label.text = value;}
	}

	/// <summary>
	/// カットインの有効性
	/// </summary>

	public bool IsCutinActive{
		get{return cutin.cachedGameObject.activeSelf;}
		set{cutin.cachedGameObject.SetActive(value);}
	}

	#endregion

	/// <summary>
	/// 天誅の無効化
	/// </summary>

	private void TentyuuDisable()
	{
		// Turns off every entry in tentyuu. An empty array does nothing.
		for(int a = 0; a < tentyuu.Length; a++)
		{
			tentyuu[a].enabled = false;
		}
	}

	public void AnimationStart()
	{
		anima.Play("カットイン");
	}

	public void AnimationEnd()
	{
		anima.Play ("待機");

		// The cut-in animation can leave the texture rotated or scaled, so it is put back to
		// identity rotation and unit scale here.
		cutin.cachedTransform.localRotation = Quaternion.identity;
		cutin.cachedTransform.localScale = Vector3.one;

		TentyuuDisable();
	}

	public void SoundOn()
	{
		AudioController.Play("天誅1");
	}

	/// <summary>
	/// カットインを実行
	/// </summary>

	public IEnumerator IFadeStart(bool _active, float interval)
	{
		// 経過秒数の取得
		float starttime = Time.timeSinceLevelLoad;
		// 進捗状況の取得
		float diff = Time.timeSinceLevelLoad - starttime;
		// 最小、最大取得
		float min = _active ? 0 : 1;
		// Fading in goes from 0 to 1 and fading out from 1 to 0. bg is set to the start alpha and
		// made active before the loop so the fade is visible from its first frame.
		float max = _active ? 1 : 0;

		// アルファをセット
		MyException.SetColor(bg, min);
		// アクティブをセット
		MyException.SetActive(bg, true);

		// Each frame, alpha is the elapsed share of interval. With interval 0.5, 0.25 s into a
		// fade-in gives 0.5. Mathf.Lerp clamps the fraction, so the last frame that overshoots
		// gives exactly max.
		while(diff <= interval)
		{
			// 時間監視
			diff = Time.timeSinceLevelLoad - starttime;
			// 透明度セット
			float alpha = Mathf.Lerp(min, max, diff / interval);
			// アルファセット
			MyException.SetColor(bg, alpha);

			yield return null;
		}

		// After a fade-out, bg is also deactivated. After a fade-in it stays active.
		MyException.SetActive(bg, _active);
	}
}
