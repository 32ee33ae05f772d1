/*
 * Starts an ad session in Awake, using an app id stored under the "Android" key of a dictionary
 * that the constructor creates. ShowBanner, ShowFullScreen and ShowLink each create a new ad
 * object and show it, but only when the session was started. The remaining methods only log each
 * ad event by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class RevMobIntegrationJS : MonoBehaviour {
	private Dictionary<string, string> APP_IDS;
	
	private RevMob revmob;
	
	private RevMobFullscreen fullScreen;
	
	private RevMobLink adlink;
	
	private RevMobBanner banner;
	
	public RevMobIntegrationJS () {
		APP_IDS = new Dictionary<string, string>();
	}
	
	public void Awake () {
		APP_IDS["Android"] = "YOUR_REVMOB_APP_ID";
		revmob = RevMob.Start(APP_IDS, "GameObject");
	}
	
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void ShowBanner() {
		if(revmob != null) {
			// Every call creates a new banner and replaces the field, so only the latest banner
			// stays referenced.
			banner = revmob.CreateBanner("YOUR_BANNER_PLACEMENT_ID");
			banner.Show();
		}
	}
	
	public void ShowFullScreen () {
	    if(revmob != null) {
	        fullScreen = revmob.CreateFullscreen("YOUR_FULLSCREEN_PLACEMENT_ID");
	        fullScreen.Show();
	    }
	}
	
	public void ShowLink () {
		if(revmob != null) {
			adlink = revmob.CreateAdLink();
			adlink.Open();
		}
	}

	/// <summary>
	/// These handlers only write to the log and keep no state.
	/// </summary>
	public void AdDidReceive(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad did received");
	}
	
	public void AdDidFail(object adUnitType) {	
		Debug.Log("[RevMob Sample App - JavaScript] Ad did not received");
	}

	public void AdDisplayed(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad displayed");
	}

	public void UserClickedInTheAd(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad clicked");
	}

	public void UserClosedTheAd(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad closed");
	}
}
