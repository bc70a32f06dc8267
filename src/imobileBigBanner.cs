/*
 * Shows a centered rectangle ad through the ad plugin when the prefs enable ads and select imobile
 * for big banners, using IDs set on the component. Start registers this object's name as an
 * observer, then registers and starts the spot. show creates the view once and then only toggles
 * it; hide hides it and removes the observer. When a show event arrives for this spot, an
 * imobileFrameOn message is sent to the object named Result.
 */
using UnityEngine;

public class imobileBigBanner : MonoBehaviour {
	public string publisherid;
	public string mediaid;
	public string spotid;
	private int adViewId;
	public bool aoutmaticdisplay;
	private bool viewflg;
	void Start () {
		if(PlayerPrefs.GetString("adEnable")=="adon"&&PlayerPrefs.GetString("BigBannerMode")=="imobile"){
			IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);
			IMobileSdkAdsUnityPlugin.registerInline(publisherid, mediaid, spotid);
			IMobileSdkAdsUnityPlugin.start(spotid);
			if(aoutmaticdisplay){
				adViewId = IMobileSdkAdsUnityPlugin.show(
					spotid,
					IMobileSdkAdsUnityPlugin.AdType.BANNER_INFEED_RECT,
					IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
					IMobileSdkAdsUnityPlugin.AdValignPosition.CENTER);
				viewflg = true;
			}
		
		}
	}

	public void show(){
		if(viewflg){
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,true);
		}else{
			if(PlayerPrefs.GetString("adEnable")=="adon"&&PlayerPrefs.GetString("BigBannerMode")=="imobile"){
			adViewId = IMobileSdkAdsUnityPlugin.show(
				spotid,
				IMobileSdkAdsUnityPlugin.AdType.BANNER_INFEED_RECT,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.CENTER);
			viewflg = true;
			}
		}
	}
	public void hide(){
		if(PlayerPrefs.GetString("adEnable")=="adon"){
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,false);
			IMobileSdkAdsUnityPlugin.removeObserver(this.gameObject.name);
		}
	}

	/// <summary>
	/// Events for other spots are ignored.
	/// </summary>
	void imobileSdkAdsSpotDidShow(string spot) {
			if(spot == spotid) {
				GameObject.Find("Result").SendMessage("imobileFrameOn");
			}
		}
}
