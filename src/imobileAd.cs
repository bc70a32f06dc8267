/*
 * In Start, registers and starts an inline ad spot using literal IDs, then shows it as a rectangle
 * in-feed ad at bottom center.
 */
using UnityEngine;

public class imobileAd : MonoBehaviour {
	
	private string publisherid;
	private string mediaid;
	private string spotid;

	// Use this for initialization
	void Start () {
		//インライン
		IMobileSdkAdsUnityPlugin.registerInline("YOUR_PUBLISHER_ID", "YOUR_MEDIA_ID", "YOUR_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("YOUR_SPOT_ID");
		IMobileSdkAdsUnityPlugin.show(
			"YOUR_SPOT_ID",
			IMobileSdkAdsUnityPlugin.AdType.BANNER_INFEED_RECT,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
			IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(){

	}

	public void hide(){

	}
}
