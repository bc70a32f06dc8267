using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 画面のフェードとシーン遷移
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	/// <summary>
	/// 画面を覆うフェード用スプライト
	/// </summary>
	[SerializeField] private UISprite fadesprite;

	/// <summary>
	/// ロード中ラベル
	/// </summary>
	[SerializeField] private UILabel nowloading_label;

	public UILabel NowLoadingLabel
	{
		get { return nowloading_label; }
	}

	public static void LoadingStart()
	{
		MyException.SetActive(Instance.NowLoadingLabel, true);
	}

	public static void LoadingStop()
	{
		MyException.SetActive(Instance.NowLoadingLabel, false);
	}

	/// <summary>
	/// 明るくする
	/// </summary>
	public IEnumerator Brightly(float interval = 0.5f)
	{
		yield return StartCoroutine(IFade(1, 0, interval));
		MyException.SetActive(fadesprite, false);
	}

	/// <summary>
	/// Darkens the screen, runs the action, then loads the scene; the scene's ads are told of the
	/// move first.
	/// </summary>
	public IEnumerator Darkly(string scene, float interval = 0.5f, Action action = null)
	{
		MyException.SetActive(fadesprite, true);
		yield return StartCoroutine(IFade(0, 1, interval));

		if(action != null)
		{
			action.Invoke();
		}

		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.SceanMove();
		}
		Application.LoadLevel(scene);
	}

	private IEnumerator IFade(float from, float to, float interval)
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = 0;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			MyException.SetColor(fadesprite, Mathf.Lerp(from, to, diff / interval));
			yield return null;
		}
	}
}
