using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// スクリーンショットの撮影と読み込み
/// </summary>
public static class ScreenShot
{
	private const string filename = "screenshot.png";

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, filename); }
	}

	/// <summary>
	/// The capture is written at the end of the frame, so the callback runs once the new file is
	/// there.
	/// </summary>
	public static IEnumerator ITakeScreenShot(Action callback = null)
	{
		DateTime before = File.Exists(FilePath) ? File.GetLastWriteTimeUtc(FilePath) : DateTime.MinValue;
		Application.CaptureScreenshot(filename);

		while(!File.Exists(FilePath) || File.GetLastWriteTimeUtc(FilePath) == before)
		{
			yield return null;
		}

		if(callback != null)
		{
			callback.Invoke();
		}
	}

	/// <summary>
	/// 最後に撮ったスクリーンショット。無ければnull
	/// </summary>
	public static Texture LoadScreenShot()
	{
		if(!File.Exists(FilePath))
		{
			return null;
		}

		Texture2D texture = new Texture2D(1, 1);
		texture.LoadImage(File.ReadAllBytes(FilePath));
		texture.name = filename;
		return texture;
	}
}
