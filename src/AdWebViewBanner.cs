/*
 * Places a web view ad over a tk2dSprite base found by name, sized and positioned from the
 * sprite's untrimmed bounds and the stored WebDpiRatio. WebViewBannerDisp does all the work: it
 * checks the ad prefs, picks a page by this object's name, creates a web view, loads the page and
 * sets margins from the size and position chosen in the inspector. VisibilityOn and VisibilityOff
 * toggle that view and do nothing before it exists.
 */
using UnityEngine;

public class AdWebViewBanner : MonoBehaviour {
	[SerializeField] private BannerSize bannersize;
	[SerializeField] private DisplayPosition displayposition;
	private enum BannerSize
	{
		SIZE_320x50 = 0,
		SIZE_300x250 = 1,
	}

	private enum DisplayPosition
	{
		Top_Center = 0,
		Bottom_Center = 1,
		Custom = 2,
	}
	public bool automaticDisplay;
	private string UrlAdWebViewBanner;
	private WebViewObject webViewObjectBanner;
	int BannerSize_Y;
	int BannerSize_x;
	int left;
	int top;
	int right;
	int bottom;
	private GameObject AdWebViewBannerBase;
	void Awake(){

	}
	void Start () {
	}

	public void WebViewBannerDisp(string TargetBannerBaseName){
		// When ads are on but this banner kind's mode is not webview, the object is deactivated;
		// when ads are off the method just returns and the object stays active.
		if(PlayerPrefs.GetString("adEnable")=="adon"){
			if(PlayerPrefs.GetString(this.gameObject.name.Contains("AdWebViewBigBanner") ? "BigBannerMode" : "BannerMode")!="webview"){
			this.gameObject.SetActive(false);
				return;
			}
		}else{
			return;
		}

		float DpiRatio = PlayerPrefs.GetFloat("DpiRatio");
		float WebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio");
		string Device = PlayerPrefs.GetString("Device");

		if(GameObject.Find(TargetBannerBaseName)!=null){
			Debug.Log("AdWebViewBanner"+TargetBannerBaseName+" == Found");
			AdWebViewBannerBase = GameObject.Find(TargetBannerBaseName);
		}else{
			Debug.Log("AdWebViewBanner"+TargetBannerBaseName+" == NotFound");
			return;
		}
		// top leaves a strip one sprite-height tall at the bottom, and left centers that width:
		// with Screen.width 720, size.x 3.2 and WebDpiRatio 1, the width is 3.2*100*0.5 = 160 and
		// left = (720-160)*0.5 = 280.
		top = (int)(Screen.height-(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*100*0.5f*WebDpiRatio));
		left = (int)((Screen.width-(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x*100*0.5f*WebDpiRatio))*0.5f);

		UrlAdWebViewBanner = string.Empty;
		// If the name contains neither pattern, the URL stays empty and is still loaded.
		if(this.gameObject.name.Contains("AdWebViewBigBanner")){
			UrlAdWebViewBanner = "http://game-ads.example/fighter/rectangle.php?aid=10133";
		}else if(this.gameObject.name.Contains("AdWebViewBanner")){
			UrlAdWebViewBanner = "http://game-ads.example/fighter/footer.php?os=android";
		}
		Debug.Log("UrlAdWebViewBanner == "+UrlAdWebViewBanner);
		// Each call creates another GameObject, and the field keeps only the latest view.
		webViewObjectBanner = new GameObject("webViewObjectBanner").AddComponent<WebViewObject>();
		webViewObjectBanner.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
		Debug.Log("WebDpiRatio-->"+WebDpiRatio);
		Debug.Log("left--->"+left+"/top--->"+top+"/right--->"+right+"/bottom--->"+bottom);
		Debug.Log("width-->"+Screen.width+"/height-->"+Screen.height);
		webViewObjectBanner.LoadURLWithData(UrlAdWebViewBanner);
		switch (bannersize) {
		case BannerSize.SIZE_320x50:
			switch (displayposition) {
			case DisplayPosition.Top_Center:
				// The old top margin becomes the bottom margin and top goes to zero, so the strip
				// sits at the screen top; right equals left to keep it centered.
				bottom = top;
				top = 0;
				right = left;
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			case DisplayPosition.Bottom_Center:
				// bottom keeps its field value, which is zero unless an earlier Custom or
				// Top_Center call set it.
				right = left;
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			case DisplayPosition.Custom:
				// Custom takes left and top from the renderer's screen position and derives right
				// and bottom from the sprite size, so the view starts at the sprite's top-left
				// corner.
				left = (int)Camera.main.WorldToScreenPoint(new Vector3(AdWebViewBannerBase.renderer.bounds.min.x,0,0)).x;
				top = (int)(Screen.height-(Camera.main.WorldToScreenPoint(new Vector3(0,AdWebViewBannerBase.renderer.bounds.max.y,0)).y));
				right = Screen.width - (left + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x*100*0.5*WebDpiRatio));
				bottom = Screen.height - (top + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*100*0.5*WebDpiRatio));
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			default:
				break;
			}
			break;
		case BannerSize.SIZE_300x250:
			switch (displayposition) {
			case DisplayPosition.Top_Center:
				bottom = top;
				top = 0;
				right = left;
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			case DisplayPosition.Bottom_Center:
				right = left;
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			case DisplayPosition.Custom:
				// Unlike the small size, Custom here keeps the view horizontally centered and
				// takes only its top from the renderer.
				left = (int)((Screen.width-(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x*100*0.5*WebDpiRatio))*0.5);
				top = (int)(Screen.height-(Camera.main.WorldToScreenPoint(new Vector3(0,AdWebViewBannerBase.renderer.bounds.max.y,0)).y));
				right = Screen.width - (left + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x*100*0.5*WebDpiRatio));
				bottom = Screen.height - (top + (int)(AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*100*0.5*WebDpiRatio));
				webViewObjectBanner.SetMargins(left, top, right, bottom);
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
		if(automaticDisplay){
			webViewObjectBanner.SetVisibility(true);
		}

	}
	public void VisibilityOn()
	{
		if(webViewObjectBanner != null) webViewObjectBanner.SetVisibility(true);

	}

	public void VisibilityOff()
	{
		if(webViewObjectBanner != null) webViewObjectBanner.SetVisibility(false);

	}
}
