/*
 * Base for the ad components: account holds per-platform IDs set in the inspector, and SetID
 * copies the android set into the protected fields that subclasses pass to the ad plugin.
 */
using UnityEngine;

public class imobileAccount : MonoBehaviour {

	[System.Serializable]
	public class OS
	{
		public string publisherid;
		public string mediaid;
		public string spotid;
	}
	
	[System.Serializable]
	public class Account
	{
		public OS android;
		public OS ios;
	}

	[SerializeField] private Account account;
	protected string publisherid;
	protected string mediaid;
	protected string spotid;

	protected void SetID(){
		publisherid = account.android.publisherid;
		mediaid = account.android.mediaid;
		spotid = account.android.spotid;
	}
}
