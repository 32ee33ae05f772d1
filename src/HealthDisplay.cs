/*
 * Drives the end-of-round flow of a level. While the round runs, Update tints and resizes the
 * player's and chased jet's health bars each frame, and FixedUpdate keeps the jet's bar over the
 * jet on screen. Once either health reaches zero, Update makes a content request, sets the
 * leaderboard flag and displayRestart, and slows time to 0.1. After that, OnGUI draws the Next
 * Level, Replay and Main Menu buttons, but only when the victory text is hidden. Start sets the
 * time scale back to 1, because Time.timeScale is global and stays at 0.1 across level loads.
 */
using UnityEngine;

public class HealthDisplay : MonoBehaviour {
		
	public GUIText victory;
	private bool displayRestart = false;
	public GUISkin s1;
	private bool recordLeaderBoard = false;
	public GUITexture healthBarPlayer;
	public GUITexture healthBarChasedJet;
	
	public ChasedPlaneAI chasedJet;
	public Transform chasedJetPos;
	public PlayerPlaneControl player;
	
    public Score score;
	
	public void Start () {
	
		displayRestart = false;
		Time.timeScale = 1;
	}
	
	public void FixedUpdate () {
		if (chasedJetPos)
		{
			// Centers the bar on the jet's screen x and puts it 10 px above it, e.g. jet at x=400
			// with a 100 px bar gives x=350.
			// Rect is a struct, so it must be copied, changed and assigned back.
			Rect inset = healthBarChasedJet.pixelInset;
			inset.x = (Camera.main.WorldToScreenPoint(chasedJetPos.position).x - healthBarChasedJet.pixelInset.width/2.0f);
			inset.y = (Camera.main.WorldToScreenPoint(chasedJetPos.position).y + 10.0f);
			healthBarChasedJet.pixelInset = inset;
		}
	}
	
	public void Update () {
		
		// displayRestart latches the round as over, so the death and victory branches each run at
		// most once per level.
		if(!displayRestart)
		{
			if(player.health<=0)
			{

				PlayHavenManager.instance.ContentRequest("campaign");
				recordLeaderBoard = true;
				displayRestart = true;
				Time.timeScale = 0.1f;
			}
			else
			{
				Color playerColor = healthBarPlayer.color;
				// At full health of 1000, green and blue are 1 and the bar is white. At 500 they
				// are 0.5, so the bar turns red as health drops.
				playerColor.g = (player.health/1000.0f);
				playerColor.b = (player.health/1000.0f);
				healthBarPlayer.color = playerColor;
				Rect playerInset = healthBarPlayer.pixelInset;
				// At 1000 health the bar is 200 px wide.
				playerInset.width = (player.health/5);
				healthBarPlayer.pixelInset = playerInset;
			
				Color chasedColor = healthBarChasedJet.color;
				// The jet's scale is 100, so 100 health gives a white bar 100 px wide.
				chasedColor.g = (chasedJet.health/100.0f);
				chasedColor.b = (chasedJet.health/100.0f);
				healthBarChasedJet.color = chasedColor;
				Rect chasedInset = healthBarChasedJet.pixelInset;
				chasedInset.width = chasedJet.health;
				healthBarChasedJet.pixelInset = chasedInset;
			}
			if(chasedJet.health <= 0)
			{
				PlayHavenManager.instance.ContentRequest("campaign");
				victory.enabled = true;
				Vector3 position = transform.position;
				position.x = 1000;
				transform.position = position;
				// Invoke uses scaled time, so with timeScale at 0.1 the text stays up for about 10
				// real seconds.
				Invoke("DisableVictoryText",1);
				recordLeaderBoard = true;
				// Only the first win of a level unlocks one more; the unlock count never goes past 7.
				if(PlayerPrefs.GetInt("_unlocked_levels")<7 && PlayerPrefs.GetInt("_unlocked_levels")<Application.loadedLevel)
					PlayerPrefs.SetInt("_unlocked_levels",PlayerPrefs.GetInt("_unlocked_levels")+1);
				displayRestart = true;
				Time.timeScale = 0.1f;
			}
		}
	
		
	}
	
	public void DisableVictoryText () {
		victory.enabled = false;
	}
	
	public void OnGUI () {
		GUI.skin = s1;
		
		
		// After a loss, victory is never enabled, so the buttons appear at once.
		if(!victory.enabled && displayRestart == true)
		{
			// Next Level is offered only after a win and below level 9.
			if(Application.loadedLevel < 9 && player.health > 0)
			{
				// Buttons are half the screen wide and a sixth of it tall, stacked from a quarter
				// down. On a 600 px screen their tops are at 150, 250 and 350.
				if(GUI.Button (new Rect((Screen.width*1/4),(Screen.height*1/4),(Screen.width*1/2),(Screen.height*1/6)), "Next Level"))
			       	NextLevel (); 
			}              	
			if(GUI.Button (new Rect((Screen.width*1/4),(Screen.height*1/4+Screen.height*1/6),(Screen.width*1/2),(Screen.height*1/6)), "Replay"))
		       	Application.LoadLevel(Application.loadedLevelName);
		    if(GUI.Button (new Rect((Screen.width*1/4),(Screen.height*1/4+2*Screen.height/6),(Screen.width*1/2),(Screen.height*1/6)), "Main Menu"))
		       	Application.LoadLevel(0);                                
	        
        } 
	}
	
	public void NextLevel () {
		// For level 3, the key is "score_level03".
		PlayerPrefs.SetInt("score_level0"+Application.loadedLevel,Score.score);
		if(Application.loadedLevel < 9)
			Application.LoadLevel(Application.loadedLevel+1);
	}
}
