/*
 * Starts an offer-wall plugin in production mode and adds the points it reports to PlayerPrefs.
 * OnEnable and OnDisable attach and detach the handlers on the plugin's static events, so
 * callbacks reach this component only while it is enabled. MetapStart opens the wall only once
 * initialisation has finished.
 */
using UnityEngine;


public class Metaps : MonoBehaviour {
	public string applicationId;
	public GameObject MyPageManager;
	private string endUserId = "testEndUserId";
	private string scenario = "testScenario";  
	private string infoLabel = string.Empty;

    
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android)
		{
			// On Android the current thread is attached to the Java VM before the plugin makes JNI
			// calls.
			AndroidJNI.AttachCurrentThread();
		}

		Debug.Log("metaps__initialization");

		MetapsPluginAndroid.Initialize(
        	applicationId, 
	        true, 
    	    MetapsPluginAndroid.SdkModeProduction());	
	}

    void OnEnable() 
    {
    	Debug.Log("metaps__OnEnable");
        MetapsPluginAndroid.retrievePoints += MetapsRetrivePoints;
        MetapsPluginAndroid.finalizeOfferOnError += MetapsFinalizeOfferOnError;
    }

    void OnDisable() 
    {    	
    	Debug.Log("metaps__OnDisable");
        MetapsPluginAndroid.retrievePoints -= MetapsRetrivePoints;
        MetapsPluginAndroid.finalizeOfferOnError -= MetapsFinalizeOfferOnError;
    }

	public void MetapsRetrivePoints(int points, MetapsPluginAndroid.Offer offer)
	{
		Debug.Log("metaps__Points retrieved " + points + " from " + offer.AppName);
		// AppGetMoney keeps only the latest award, while AppGetMoneyTotal is a running sum. For
		// example, a total of 120 plus 30 points stores 150.
		PlayerPrefs.SetInt("AppGetMoney",points);

		int t = PlayerPrefs.GetInt("AppGetMoneyTotal",0);

		Debug.Log(" metaps__TotalPoint" + t);
		t += points;
		Debug.Log(" metaps__TotalPointNow" + t);
		PlayerPrefs.SetInt("AppGetMoneyTotal",t);
	}

	public void MetapsFinalizeOfferOnError(MetapsPluginAndroid.Offer offer)
	{
		Debug.Log("metaps__Error with " + offer.AppName);
	}
	
	public void MetapStart()
	{
		// A call made before initialisation ends only logs and returns; the caller has to try
		// again later.
		if (!MetapsPluginAndroid.IsInitializationFinished())
		{
			Debug.Log("metaps__Initialization process is not yet finished");
			return;
		}
		else
		{
			Debug.Log("metaps__Launch Offer Wall");
			MetapsPluginAndroid.LaunchOfferWall(endUserId, scenario);
		}
	}
}
