/*
 * Awake registers and starts a full-screen ad spot with the IDs from SetID, so show can later
 * display it by spot id.
 */
using UnityEngine;

public class imobileInterstitial : imobileAccount {
	void Awake () {
		SetID();
		//フルスクリーン
		IMobileSdkAdsUnityPlugin.registerFullScreen(publisherid, mediaid, spotid);
		IMobileSdkAdsUnityPlugin.start(spotid);
		Debug.Log("imobileInterstitial------>Awake");
	}

	public void show(){
		IMobileSdkAdsUnityPlugin.show(spotid);
		Debug.Log("imobileInterstitial------>show");
	}
}
