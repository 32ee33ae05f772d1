/*
 * Drives the menu, HUD and ad scripts through Program's Menu, Level and Frame, then checks what
 * they leave: bar sizes and colours, time scale, the loaded level, saved prefs, PlayHaven requests
 * and log text. Engine state lives in statics, so the constructor clears it before each test. Log
 * captures Console output, which is where Debug.Log writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

// The stand-ins hold static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the scripts, wired and driven as the example does it.
public class JobTests {
	/// <summary>
	/// With y flipped against the height of 600, these three taps test rects at y 200, 300 and 400
	/// from the top.
	/// </summary>
	static readonly Touch NextLevel = Tap(400, 400), Replay = Tap(400, 300), MainMenu = Tap(400, 200);

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every one.
	/// </summary>
	public JobTests () {
		PlayerPrefs.ints.Clear();
		Requests.Clear();
		Input.keysDown.Clear();
		Application.quitAsked = false;
	}

	static List<string> Requests => PlayHavenManager.instance.requests;

	/// <summary>
	/// Returns only what is written while action runs.
	/// </summary>
	static string Log (Action action) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	/// <summary>
	/// Killing the jet and running one frame is enough to win.
	/// </summary>
	static void Victory (int level) {
		Level(level);
		hud.chasedJet.health = 0;
		Frame();
	}

	[Fact]
	public void HealthBarsFollowHealth () {
		Level(1);
		hud.player.health = 600;
		hud.chasedJet.health = 40;
		Frame();
		// 600 of 1000 health gives 120 of 200 px; green is 600 / 1000 = 0.6.
		Assert.Equal(120, hud.healthBarPlayer.pixelInset.width);
		Assert.Equal(new Color(0, 0.6f, 0.6f, 0), hud.healthBarPlayer.color);
		Assert.Equal(40, hud.healthBarChasedJet.pixelInset.width);
		Assert.Equal(new Color(0, 0.4f, 0.4f, 0), hud.healthBarChasedJet.color);
	}

	[Fact]
	public void ChasedJetBarIsCentredAboveTheJet () {
		Level(1);
		hud.chasedJetPos.position = new Vector3(500, 200, 0);
		Frame();
		// With the jet at (500, 200), the 100 px bar starts 50 px to the left at x 450, and sits
		// at y 210, 10 above the jet.
		Assert.Equal(new Rect(450, 210, 100, 0), hud.healthBarChasedJet.pixelInset);
	}

	[Fact]
	public void PlayerShotDownOffersReplayAndMainMenuButNoNextLevel () {
		Level(1);
		hud.player.health = 0;
		Frame();
		Assert.Equal(new[] {"campaign"}, Requests);
		Assert.Equal(0.1f, Time.timeScale);
		// After a loss, Next Level leaves level 1 loaded.
		Frame(NextLevel);
		Assert.Equal(1, Application.loadedLevel);
		Frame(MainMenu);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void VictoryUnlocksALevelAndOffersNextLevelOnceItsTextGoesOff () {
		Victory(1);
		Assert.Equal(new[] {"campaign"}, Requests);
		Assert.True(hud.victory.enabled);
		Assert.Equal(1000, hud.transform.position.x);
		Assert.Equal(0.1f, Time.timeScale);
		// 1 s of scaled time is 10 real seconds at timeScale 0.1.
		Time.Advance(9.5f);
		Frame(NextLevel);
		Assert.Equal(1, Application.loadedLevel);
		// This brings the total to 1.0 scaled seconds.
		Time.Advance(0.5f);
		Assert.False(hud.victory.enabled);
		Frame(NextLevel);
		Assert.Equal(2, Application.loadedLevel);

		// Winning level 1 again unlocks nothing more.
		Victory(1);
		Assert.Equal(1, PlayerPrefs.GetInt("_unlocked_levels"));
		PlayerPrefs.SetInt("_unlocked_levels", 7);
		Victory(8);
		Assert.Equal(7, PlayerPrefs.GetInt("_unlocked_levels"));
	}

	[Fact]
	public void EndOfRoundButtonsSaveTheScoreAndLoadTheirLevel () {
		Score.score = 1234;
		Victory(3);
		// 10 real seconds at 0.1 is the one scaled second that takes the text off.
		Time.Advance(10);
		Assert.Contains("LoadLevel 3 Level3", Log(() => Frame(Replay)));
		Frame(NextLevel);
		Assert.Equal(1234, PlayerPrefs.GetInt("score_level03"));
		Assert.Equal(4, Application.loadedLevel);
		Frame(MainMenu);
		Assert.Equal(0, Application.loadedLevel);

		Victory(9);
		Time.Advance(10);
		Frame(NextLevel);
		// On the last level Next Level stays on level 9 and saves no score.
		Assert.Equal(9, Application.loadedLevel);
		Assert.False(PlayerPrefs.ints.ContainsKey("score_level09"));
	}

	[Fact]
	public void LevelAndMenuStartAtNormalSpeed () {
		// Slowed first, to show that Level and Menu reset the speed to 1.
		Time.timeScale = 0.1f;
		Level(1);
		Assert.Equal(1, Time.timeScale);
		Time.timeScale = 0.1f;
		Menu();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayShowsLevelSelectHalfASecondAfterItsTouchEnds () {
		Menu();
		Frame(new Touch(new Vector2(400, 340), TouchPhase.Began));
		Assert.Equal(Color.red, menu.playButton.color);
		// A Began touch outside the button turns it back to gray.
		Frame(new Touch(new Vector2(0, 0), TouchPhase.Began));
		Assert.Equal(Color.gray, menu.playButton.color);
		Frame(Tap(400, 340));
		// The tap's frame already added 0.1 s, so this reaches 0.4 s, short of 0.5; the next 0.2 s
		// reaches 0.6.
		Time.Advance(0.3f);
		Assert.Equal(0, menu.transform.position.x);
		Time.Advance(0.2f);
		Assert.Equal(1000, menu.transform.position.x);
		Assert.Equal(0, menu.levelSelectGUI.position.x);
	}

	[Fact]
	public void MoreGamesAsksPlayHavenWhenItsTouchEnds () {
		Menu();
		Frame(new Touch(new Vector2(400, 190), TouchPhase.Began));
		Assert.Equal(Color.red, menu.gamesButton.color);
		Assert.Empty(Requests);
		Frame(Tap(400, 190));
		Assert.Equal(new[] {"more_games"}, Requests);
	}

	[Fact]
	public void BackQuitsOnlyWhileTheMenuShows () {
		// Escape stays down through both setups.
		Input.keysDown.Add(KeyCode.Escape);
		Menu();
		// With level select showing, Back must not quit.
		menu.LevelSelect();
		Frame();
		Assert.False(Application.quitAsked);
		Menu();
		Frame();
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void AdsShowOnceASessionStarted () {
		RevMobIntegrationJS noSession = new RevMobIntegrationJS();
		// Before a session is started, showing ads logs nothing; Level's Begin starts one.
		Assert.Empty(Log(() => { noSession.ShowBanner(); noSession.ShowFullScreen(); }));
		Level(1);
		string log = Log(() => { ads.ShowFullScreen(); ads.ShowLink(); });
		// Splitting on the phrase yields one more piece than there are matches.
		Assert.Equal(2, log.Split("Ad displayed").Length - 1);
	}

	[Fact]
	public void AdReportsReachTheListenersHandlers () {
		Level(1);
		// Expects AdDidReceive's line, then AdDisplayed's, as Console writes them.
		Assert.Equal("[RevMob Sample App - JavaScript] Ad did received\n[RevMob Sample App - JavaScript] Ad displayed\n",
			Log(ads.ShowBanner));
	}
}
