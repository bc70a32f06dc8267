using UnityEngine;

/// <summary>
/// よく使う処理の拡張
/// </summary>
public static class MyException
{
	public static void SetActive(Component component, bool active)
	{
		component.gameObject.SetActive(active);
	}

	public static void SetColor(UIWidget widget, float alpha)
	{
		widget.alpha = alpha;
	}

	public static void SetColor(SpriteRenderer renderer, float alpha)
	{
		Color color = renderer.color;
		color.a = alpha;
		renderer.color = color;
	}

	/// <summary>
	/// Activates the object and turns its renderer and collider back on.
	/// </summary>
	public static void Enable(GameObject obj)
	{
		obj.SetActive(true);
		obj.renderer.enabled = true;
		obj.collider2D.enabled = true;
	}

	public static void Disable(GameObject obj)
	{
		obj.renderer.enabled = false;
		obj.collider2D.enabled = false;
		obj.SetActive(false);
	}

	/// <summary>
	/// Seconds as hours, minutes and seconds: 3725 gives "1:02:05". Hours are not wrapped at 24.
	/// </summary>
	public static string CountToTime(decimal seconds)
	{
		long total = (long)decimal.Floor(seconds);
		return PublicMethod.StringBuild(total / 3600, ":", (total / 60 % 60).ToString("00"), ":", (total % 60).ToString("00"));
	}
}
