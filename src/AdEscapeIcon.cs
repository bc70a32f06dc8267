/*
 * Places a web-view icon ad exactly over the screen rectangle of a scene object named
 * EscapeIconBase. Start builds it only when that base exists. EscapeIconDisp sends the base's
 * on-screen width, scaled by the stored DpiRatio, to the page as iconsize, then fits the view's
 * margins to the base. The view object gets a fixed name, which guards against a second view and
 * lets iconDestory find it; visibility can be toggled after creation.
 */
using UnityEngine;

public class AdEscapeIcon : MonoBehaviour {

	public int AID;
	public bool automaticDisplay;

	
	public string UrlEscapeIcon;
	WebViewObject EscapeIcon;
	GameObject adobj;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () {

		if(GameObject.Find("EscapeIconBase") != null)
		{
			EscapeIconDisp();
		}
		else
		{
			Debug.Log("EscapeIconBase == NotFound!!");
		}
	}


	public void EscapeIconDisp()
	{
			adobj = GameObject.Find("EscapeIconBase");

			// The icon size is the base's on-screen width times DpiRatio. For example, a base
			// spanning 200 screen pixels with DpiRatio 0.5 sends iconsize=100.
			int iconsize_y = (int)((Camera.main.WorldToScreenPoint(new Vector3(adobj.renderer.bounds.max.x,0,0)).x
		                     - Camera.main.WorldToScreenPoint(new Vector3(adobj.renderer.bounds.min.x,0,0)).x)
                     		* PlayerPrefs.GetFloat("DpiRatio"));

		// Repeated calls create no second view while one named EscapeIconwebviewobject exists.
		if(GameObject.Find("EscapeIconwebviewobject") == null)
		{
			Debug.Log("EscapeIcon==DispStart");
			string url = UrlEscapeIcon + "?aid=" + AID + "&iconsize=" + iconsize_y;
			Debug.Log("UrlEscapeIcon==" + url);
			EscapeIcon = (new GameObject("EscapeIconwebviewobject")).AddComponent<WebViewObject>();
			EscapeIcon.Init((msg) => {
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
			
			EscapeIcon.LoadURL(url);

			// Screen-space y starts at the bottom of the screen. That makes the top margin the
			// screen height minus the base's top edge, and the bottom margin the base's bottom
			// edge itself.
			EscapeIcon.SetMargins ((int)Camera.main.WorldToScreenPoint(new Vector3(adobj.renderer.bounds.min.x,0,0)).x,
			                       Screen.height-(int)Camera.main.WorldToScreenPoint(new Vector3(0,adobj.renderer.bounds.max.y,0)).y, 
			                       Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(adobj.renderer.bounds.max.x,0,0)).x ,
			                       (int)Camera.main.WorldToScreenPoint(new Vector3(0,adobj.renderer.bounds.min.y,0)).y);
			// When automaticDisplay is false the view is loaded but stays hidden until
			// VisibilityOn is called.
			if(automaticDisplay)
			{
				EscapeIcon.SetVisibility(true);
			}
		}

	}

	public void VisibilityOff()
	{
		if(EscapeIcon != null) EscapeIcon.SetVisibility(false);
	}

	public void VisibilityOn()
	{
		if(EscapeIcon != null) EscapeIcon.SetVisibility(true);
	}

	public void iconDestory()
	{
		// Destroys by name, so it removes whichever view carries that name. The EscapeIcon field
		// then refers to a destroyed object.
		Destroy(GameObject.Find("EscapeIconwebviewobject"));
	}
}
