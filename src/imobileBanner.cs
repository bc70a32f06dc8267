/*
 * Shows a top-center in-feed banner through the ad plugin when the prefs enable ads and select
 * imobile for banners. Start registers and starts the spot with IDs from SetID and shows it at
 * once only if aoutmaticdisplay is set. show creates the view on first use and afterwards only
 * toggles visibility through the saved view id.
 */
using UnityEngine;

public class imobileBanner : imobileAccount {
	private int adViewId;
	public bool aoutmaticdisplay;
	private bool viewflg;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetString("adEnable") == "adon")
        {
            // Another banner mode deactivates the object; with ads off, the object stays active
            // and nothing is registered.
            if (PlayerPrefs.GetString("BannerMode") != "imobile")
            {
                this.gameObject.SetActive(false);
                return;
            }
        }else{
            return;
        }
		SetID();
		//インライン
		IMobileSdkAdsUnityPlugin.registerInline(publisherid, mediaid, spotid);
		IMobileSdkAdsUnityPlugin.start(spotid);
		if(aoutmaticdisplay){
			adViewId = IMobileSdkAdsUnityPlugin.show(
				spotid,
				IMobileSdkAdsUnityPlugin.AdType.BANNER_INFEED,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.TOP);
			viewflg = true;
		}

		Debug.Log("imobileBanner--------->Start");
	}

	public void show(){
		if(viewflg){
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,true);
		}else{
			adViewId = IMobileSdkAdsUnityPlugin.show(
				spotid,
				IMobileSdkAdsUnityPlugin.AdType.BANNER_INFEED,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.TOP);
			viewflg = true;
		}
		Debug.Log("imobileBanner--------->show");
	}

	public void hide(){
		IMobileSdkAdsUnityPlugin.setVisibility(adViewId,false);
		Debug.Log("imobileBanner--------->hide");
	}
}
