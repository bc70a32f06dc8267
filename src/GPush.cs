using UnityEngine;

public class GPush : MonoBehaviour {

	//applicationId and secret can get GrowthPush account.
	public int applicationId = 0;
	public string secret = "YOUR_GROWTHPUSH_SECRET";

	//if true print debug log.
	public bool  debug = true;

	//select environment (Production or Development).
	public GrowthPush.Environment environment = GrowthPush.Environment.Development;

    public string senderId = "YOUR_SENDER_ID";

	/// <summary>
	/// Awake runs before any Start, so push setup and the Launch event come before other scripts
	/// start.
	/// </summary>
	void Awake () {
		//initialize
		GrowthPush.Initialize (applicationId, secret, environment, debug, senderId);   
		GrowthPush.TrackEvent("Launch");
		
		//自動的に登録されているみたい
		GrowthPush.SetDeviceTags();
		GrowthPush.ClearBadge();

	}
}
