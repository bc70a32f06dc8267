/*
 * Shows a web-view banner sized from the attached tk2dSprite's untrimmed bounds. Awake turns the
 * sprite size, scaled by the stored WebDpiRatio, into margins. Start then creates the web view,
 * loads the URL and applies those margins.
 */
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour {

	string UrlEscapeBanner;
	WebViewObject webViewObjectEscapeBaner;
	int BannerSize_Y;	
	int BannerSize_x;	
	void Awake()
	{
			// The side margin is half the width the scaled sprite leaves free. For example, a 720
			// px screen with a 320-unit sprite and WebDpiRatio 2.0 gives (720 - 640) * 0.5 = 40 px
			// on each side.
			BannerSize_x = (int)((Screen.width - GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x*PlayerPrefs.GetFloat("WebDpiRatio"))*0.5f);
			// Used as the bottom margin with a top margin of 0, so the banner fills a strip at the
			// top of the screen as tall as the scaled sprite.
			BannerSize_Y = (int)((Screen.height-GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*PlayerPrefs.GetFloat("WebDpiRatio")));
	}
	// Use this for initialization
	void Start () {

		EscapeBanerDisp();
	}

	void EscapeBanerDisp()
	{
		UrlEscapeBanner = "http://promo.example/ap_bana/escape_bana_a.php?aid=YOUR_APP_ID&bkcolor=000000";

		webViewObjectEscapeBaner = (new GameObject("webViewObjectEscapeBaner")).AddComponent<WebViewObject>();
		webViewObjectEscapeBaner.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});

		
		webViewObjectEscapeBaner.LoadURLWithData(UrlEscapeBanner);
		webViewObjectEscapeBaner.SetMargins(BannerSize_x,0, BannerSize_x, BannerSize_Y);
		webViewObjectEscapeBaner.SetVisibility(true);
	}


	void VisibilityOn()
	{
		webViewObjectEscapeBaner.SetVisibility(true);
	}

	void VisibilityOff()
	{
		webViewObjectEscapeBaner.SetVisibility(false);
	}
}
