/*
 * Shows an icon ad web view over a named base object. WebIconDisp measures the base's on-screen
 * width, builds a query URL from that width and the inspector fields, and sets margins so the view
 * covers the base's screen rectangle. A view named webViewObjectIcon is created only when none is
 * found, and the visibility methods and iconDestory act on it afterwards.
 */
using UnityEngine;

public class AdWebViewIcon : MonoBehaviour {
	[SerializeField] private OS os;
	public int AID;
	public bool automaticDisplay;
	public string UrlAdWebViewIcon;
	WebViewObject webViewObjectIcon;
	GameObject Adobject;

	private enum OS
	{
		Android = 1,
		iOS = 2,
	}

	void Awake(){
		
	}
	void Start () {
	}


	public void WebIconDisp (string TargetIconBaseName) {
		Adobject = GameObject.Find(TargetIconBaseName);
		// IconSize is the base's width in screen pixels times DpiRatio, truncated to int.
		int IconSize = (int)((Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x,0,0)).x-Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x,0,0)).x)*PlayerPrefs.GetFloat("DpiRatio"));
		// GameObject.Find sees only active objects, so a second call while the view is active does
		// nothing.
		if(GameObject.Find("webViewObjectIcon")==null){
			Debug.Log("AdWebViewIcon==DispStart");
			string url = UrlAdWebViewIcon + "?bkcolor=000000&os="+(int)os+"&aid="+AID+"&device="+PlayerPrefs.GetString("Device")+"&iconsize="+IconSize;
			Debug.Log("UrlAdWebViewIcon=="+url);
			webViewObjectIcon = new GameObject("webViewObjectIcon").AddComponent<WebViewObject>();
			webViewObjectIcon.Init((msg) => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
			webViewObjectIcon.LoadURL(url);
			webViewObjectIcon.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x,0,0)).x,Screen.height-(int)Camera.main.WorldToScreenPoint(new Vector3(0,Adobject.renderer.bounds.max.y,0)).y,Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x,0,0)).x,(int)Camera.main.WorldToScreenPoint(new Vector3(0,Adobject.renderer.bounds.min.y,0)).y);
			if(automaticDisplay){
				webViewObjectIcon.SetVisibility(true);
			}
		}
	}
	/// <summary>
	/// This needs an earlier WebIconDisp call on this instance that created the view; otherwise the
	/// field is null.
	/// </summary>
	public void VisibilityOff()
	{
		webViewObjectIcon.SetVisibility(false);
	}

	public void VisibilityOn()
	{
		webViewObjectIcon.SetVisibility(true);
	}

	public void iconDestory(){
		Destroy(GameObject.Find("webViewObjectIcon"));
	}
}
