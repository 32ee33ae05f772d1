// Stand-in for the PlayHaven ad service: shows nothing; logs each content request and keeps it in order.
using System.Collections.Generic;

public class PlayHavenManager {
	public static PlayHavenManager instance = new PlayHavenManager();
	public List<string> requests = new List<string>();

	public void ContentRequest(string placement) {
		requests.Add(placement);
		UnityEngine.Debug.Log("PlayHaven content request: " + placement);
	}
}
