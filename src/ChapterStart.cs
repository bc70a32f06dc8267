/*
 * Plays a chapter intro. It sets the hero sprite and the line sprites from one Chapter entry,
 * fades the background in, runs the chapter text through textwindow, waits while the player has
 * paused it, shows the cut-in object for 1.2 seconds, then fades out and hides everything.
 * OnBlockDisplay toggles that pause, but only until the cut-in has begun.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// チャプタースタートの処理
/// </summary>
public class ChapterStart : MonoBehaviour {

	/// <summary>
	/// Marked Serializable so the chapter array can be filled in the inspector.
	/// </summary>
	[Serializable]
	public class Chapter{
		public Sprite		texture = null;				// テクスチャ
		[TextArea]
		public string		text	= null;				// テキスト
		public Sprite[]		serifs	= null;				// セリフ
	}

	[SerializeField]
	private Chapter[]		chapter			 =  null;			// チャプターテキスト

	// 背景
	[SerializeField]
	private UISprite		bg_obj			 = null;
	[SerializeField]
	private UI2DSprite		player			= null;				// 主人公のテクスチャ

	// テキスト表示
	[SerializeField]
	private BaseTextSend	textwindow		= null;				// テキストウィンドウ

	// カットイン
	[SerializeField]
	private GameObject		cutin			= null;
	[SerializeField]
	private UI2DSprite[]	serif			= null;

	/// <summary>
	/// Set by IPlay and used as an index into chapter, so it must be a valid index.
	/// </summary>
	private int				chapter_number	= 0;				// 番号
	private bool				sendstop		 = false;			// テキストを送らないように
	private bool				cutinstart		 = false;			// カットインを進める

	private GameObject			cacheobj		 = null;

	#region プロパティ

	/// <summary>
	/// アクティブ状態
	/// </summary>

	public bool IsActive{
		get{
			// bg_obj's GameObject is fetched once and cached. Both accessors fill the cache if it
			// is still empty.
			if(cacheobj == null)  cacheobj = bg_obj.gameObject;return cacheobj.activeSelf;}
		set{
			if(cacheobj == null) cacheobj = bg_obj.gameObject;
		 cacheobj.SetActive(value);}
	}

	#endregion

	/// <summary>
	/// 再生処理
	/// </summary>

	public IEnumerator IPlay(int number)
	{
		// Cleared at the start of each play so OnBlockDisplay works again for the new chapter.
		cutinstart = false;
		chapter_number = number;

		float starttime = Time.timeSinceLevelLoad;	// 秒数計算
		float diff = Time.timeSinceLevelLoad - starttime;	// 経過時間の計算
		float interval = 0.25f;

		// テキスト
		player.sprite2D = chapter[chapter_number].texture;

		// セリフをセット
		for(int i = 0; i < serif.Length && i < chapter[chapter_number].serifs.Length; i++)
		{
			// Copies up to the shorter of the two arrays. serif slots beyond the chapter's serifs
			// keep whatever sprite they had before.
			serif[i].sprite2D = chapter[chapter_number].serifs[i];
		}

		while(diff <= interval)
		{
			// 経過時間記録
			diff = Time.timeSinceLevelLoad - starttime;

			// Fades the background in over 0.25 s. At 0.1 s, alpha is 0.4.
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);

			MyException.SetColor(bg_obj, alpha);

			yield return null;
		}

		// テキストを流す
		yield return StartCoroutine(textwindow.SetText(chapter[chapter_number].text, true, null, 0.25f, 2.5f));

		// 一時停止の解除待ち
		while(sendstop)
		{
			// Blocks here while sendstop is set by OnBlockDisplay.
			yield return null;
		}

		// カットイン開始
		cutinstart = true;
		// cutinstart is set before the cut-in so that later pause toggles are ignored.
		yield return StartCoroutine(ICutinStart());

		// 消える部分
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			// 経過時間記録
			diff = Time.timeSinceLevelLoad - starttime;

			float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);

			MyException.SetColor(bg_obj, alpha);

			yield return null;
		}

		// テキストをクリアする
		textwindow.TextLabel = string.Empty;

		// 非表示
		cutin.SetActive(false);
		// Deactivates bg_obj's GameObject through the cached property.
		IsActive = false;

		yield return null;
	}

	/// <summary>
	/// ボタンイベント(テキストの一時停止)
	/// </summary>

	public void OnBlockDisplay()
	{
		// カットイン中は操作不可
		if(cutinstart) return;

		// Each press flips the pause flag. Pausing also clears the text button via
		// SetTextButton(null).
		sendstop = !sendstop;

		if(sendstop)
		{
			// テキストメッセージ削除
			textwindow.SetTextButton(null);
		}
	}

	/// <summary>
	/// カットインを待機する
	/// </summary>
	/// <returns>The I cutin start.</returns>
	private IEnumerator ICutinStart()
	{
		// 表示
		cutin.SetActive(true);

		// 1.2秒だけUpdateループを行いカットインを再生する
		yield return new WaitForSeconds(1.2f);
	}
}
