/*
 * Shows a single icon ad over the scene object AdiconBase2 when the prefs enable ads and select
 * imobile for icons. Start converts the object's renderer bounds to screen coordinates, halves
 * them and derives the icon size, then registers and starts the spot. Start and show both pass
 * left, top and size through IMobileIconParams.
 */
using UnityEngine;

public class imobileIcon : imobileAccount {
	
	private int adViewId;
	public bool aoutmaticdisplay;
	private bool viewflg;
	private GameObject IconBase;
	private int left;
	private int top;
	private float right;
	private float bottom;
	private int size;
	// Use this for initialization
	void Start () {
		SetID();
		if(GameObject.Find("AdiconBase2")&&(PlayerPrefs.GetString("IconadMode")=="imobile")&&PlayerPrefs.GetString("adEnable")=="adon"){
			IconBase = GameObject.Find("AdiconBase2");
			IMobileSdkAdsUnityPlugin.registerInline(publisherid, mediaid, spotid);
			IMobileSdkAdsUnityPlugin.start(spotid);
			left = (int)(Camera.main.WorldToScreenPoint(new Vector3(IconBase.renderer.bounds.min.x,0,0)).x*0.5f);
			top = (int)((Screen.height - Camera.main.WorldToScreenPoint(new Vector3(0,IconBase.renderer.bounds.max.y,0)).y)*0.5f);
			// The cast applies before halving: with screen x 100..300, left is 50, right 150 and
			// size 100, so the layout width is 105 and the icon is placed at x 46.
			right = (int)Camera.main.WorldToScreenPoint(new Vector3(IconBase.renderer.bounds.max.x,0,0)).x*0.5f;
			bottom = (int)Camera.main.WorldToScreenPoint(new Vector3(0,IconBase.renderer.bounds.min.y,0)).y*0.5f;
			size = (int)(right-left);
			IMobileIconParams param = new IMobileIconParams();
			param.iconNumber = 1;
			param.iconTitleEnable = false;
			param.iconViewLayoutWidth = size+5;
			param.iconSize = size;
			if(aoutmaticdisplay){
				adViewId = IMobileSdkAdsUnityPlugin.show(
					spotid,
					IMobileSdkAdsUnityPlugin.AdType.ICON_SMARTPHONE,
					left-4,top,param);
				viewflg = true;
			}
		}
	}

	public void show(){
		if(viewflg){
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,true);
		}else{
			// This path reuses left, top and size from Start, and these stay zero if Start's check
			// failed.
			if(GameObject.Find("AdiconBase2")&&(PlayerPrefs.GetString("IconadMode")=="imobile")&&PlayerPrefs.GetString("adEnable")=="adon"){
			IMobileIconParams param = new IMobileIconParams();
			param.iconNumber = 1;
			param.iconTitleEnable = false;
			param.iconViewLayoutWidth = size+5;
			param.iconSize = size;
			adViewId = IMobileSdkAdsUnityPlugin.show(
				spotid,
				IMobileSdkAdsUnityPlugin.AdType.ICON_SMARTPHONE,
				left-4,top,param);
			viewflg = true;
			}
		}
	}

	public void hide(){
		// adViewId stays zero until a show call stores an id.
		if(adViewId!=0){
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,false);
		}
	}
}
