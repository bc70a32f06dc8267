/*
 * Start registers and starts a full-screen spot only when WallMode is imobile; show displays it by
 * spot id.
 */
using UnityEngine;

public class imobileWall : imobileAccount {

	void Start () {
		SetID();
		//フルスクリーン
        if (PlayerPrefs.GetString("WallMode") == "imobile")
        {
            IMobileSdkAdsUnityPlugin.registerFullScreen(publisherid, mediaid, spotid);
            IMobileSdkAdsUnityPlugin.start(spotid);
        }
	}

	public void show(){
		IMobileSdkAdsUnityPlugin.show(spotid);
	}
}
