// Stand-in for the RevMob ad service: shows no ad; each ad shown reports AdDidReceive then AdDisplayed
// to the listener object by method name, as Unity's SendMessage does.
using System.Collections.Generic;
using UnityEngine;

public class RevMob {
	private string listener;

	// A session only when the map holds an app ID for Android, the platform this build is for.
	public static RevMob Start(Dictionary<string, string> appIds, string listenerName) =>
		appIds.ContainsKey("Android") ? new RevMob { listener = listenerName } : null;

	public RevMobBanner CreateBanner(string placementId) => new RevMobBanner { listener = listener };
	public RevMobFullscreen CreateFullscreen(string placementId) => new RevMobFullscreen { listener = listener };
	public RevMobLink CreateAdLink() => new RevMobLink { listener = listener };
}

public class RevMobAd {
	internal string listener;

	protected void Report() {
		MonoBehaviour.SendMessage(listener, "AdDidReceive", GetType().Name);
		MonoBehaviour.SendMessage(listener, "AdDisplayed", GetType().Name);
	}
}

public class RevMobBanner : RevMobAd { public void Show() => Report(); }
public class RevMobFullscreen : RevMobAd { public void Show() => Report(); }
public class RevMobLink : RevMobAd { public void Open() => Report(); }
