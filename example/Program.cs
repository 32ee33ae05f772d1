// The Unity player's part on the stand-ins in stubs/: builds the objects as the scenes would and runs
// frames with touches. Main plays one short round and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the scripts of the scene last built by Menu or Level in static fields, so Main and the
/// tests can reach them after those calls return.
/// </summary>
public static class Program {
	public static MainMenuSystemJS menu;
	public static HealthDisplay hud;
	public static RevMobIntegrationJS ads;

	/// <summary>
	/// Runs before Main or any test uses Program, so LoadLevel finds a name for each index: index 3
	/// gives "Level3", and level number n is index n.
	/// </summary>
	static Program () {
		// Unity's build settings: the main menu, then nine levels.
		Application.levels = new[] {"MainMenu"}.Concat(Enumerable.Range(1, 9).Select(n => "Level" + n)).ToArray();
	}

	public static void Main () {
		Menu();
		// (400, 190) lies inside the More Games inset, which spans x 300–500 and y 150–230.
		Frame(Tap(400, 190));
		ShowMenu("More Games tapped");
		// A Began touch inside the Play inset (y 300–380); the round only ends the press with the
		// Ended tap two frames on.
		Frame(new Touch(new Vector2(400, 340), TouchPhase.Began));
		ShowMenu("Play pressed");
		Frame(Tap(400, 340));
		// Each Frame adds 0.1 s, so a method passed to Invoke comes due inside one of these
		// frames.
		while (menu.transform.position.x == 0)
			Frame();
		ShowMenu("Play released, 0.5 s on");
		// GetKeyDown reads this list on every call, so Escape counts as down only for the one
		// frame before the list is cleared.
		Input.keysDown.Add(KeyCode.Escape);
		Frame();
		Input.keysDown.Clear();
		ShowMenu("Back pressed");

		Level(1);
		ads.ShowBanner();
		Frame();
		ShowLevel("level 1");
		// Out of 1000 and 100, the tests expect bars 120 px and 40 px wide.
		hud.player.health = 600;
		hud.chasedJet.health = 40;
		Frame();
		ShowLevel("both jets hit");
		Score.score = 1234;
		hud.chasedJet.health = 0;
		Frame();
		ShowLevel("jet shot down");
		// The tests show time slowed to 0.1 after a win, so the text's one scaled second takes
		// about 100 frames here.
		while (hud.victory.enabled)
			Frame();
		ShowLevel("victory text off");
		// GUI.Button flips y against the screen height of 600, so this touch tests rects at y 200
		// from the top.
		Frame(Tap(400, 400));
		ShowLevel("Next Level tapped");
	}

	static void ShowMenu (string step) => Console.WriteLine($"== {step}: Play {menu.playButton.color}, More Games {menu.gamesButton.color}, " +
		$"menu x {menu.transform.position.x}, level select x {menu.levelSelectGUI.position.x}, quit {Application.quitAsked}");

	static void ShowLevel (string step) => Console.WriteLine($"== {step}: player bar {hud.healthBarPlayer.pixelInset.width} px green {hud.healthBarPlayer.color.g}, " +
		$"jet bar {hud.healthBarChasedJet.pixelInset} green {hud.healthBarChasedJet.color.g}, victory {hud.victory.enabled}, HUD x {hud.transform.position.x}, " +
		$"timeScale {Time.timeScale}, {Application.loadedLevelName}, score {PlayerPrefs.GetInt("score_level01")}, unlocked {PlayerPrefs.GetInt("_unlocked_levels")}");

	/// <summary>
	/// GUI.Button counts only Ended touches, so a tap is one Ended touch.
	/// </summary>
	public static Touch Tap (float x, float y) => new Touch(new Vector2(x, y), TouchPhase.Ended);

	// One frame: Update, FixedUpdate and OnGUI of each live script with this frame's touches, then 0.1 s of real time.
	public static void Frame (params Touch[] touches) {
		// Replaced every frame, so a touch lasts one frame and a call with no arguments leaves
		// none.
		Input.touches = touches;
		// Walks a copy, because a script created during these calls adds itself to the list; it
		// starts running in the next frame.
		foreach (MonoBehaviour script in MonoBehaviour.live.ToList())
			foreach (string method in new[] {"Update", "FixedUpdate", "OnGUI"})
				script.Call(method);
		// Time.Advance scales the step by timeScale and then runs any Invoke calls now due.
		Time.Advance(0.1f);
	}

	public static void Menu () {
		// Cleared first, because each MonoBehaviour adds itself to the list when it is
		// constructed.
		MonoBehaviour.live.Clear();
		Application.LoadLevel(0);
		menu = new MainMenuSystemJS { playButton = new GUITexture { pixelInset = new Rect(300, 300, 200, 80) },
			gamesButton = new GUITexture { pixelInset = new Rect(300, 150, 200, 80) }, levelSelectGUI = new Transform { position = new Vector3(1000, 0, 0) } };
		Begin();
	}

	public static void Level (int level) {
		MonoBehaviour.live.Clear();
		Application.LoadLevel(level);
		hud = new HealthDisplay { victory = new GUIText { enabled = false }, healthBarPlayer = new GUITexture(), healthBarChasedJet = new GUITexture(),
			chasedJet = new ChasedPlaneAI(), player = new PlayerPlaneControl(), score = new Score() };
		// The bar's anchor is the jet's own Transform, so moving one moves the other.
		hud.chasedJetPos = hud.chasedJet.transform;
		hud.chasedJetPos.position = new Vector3(400, 300, 0);
		// SendMessage routes ad reports by this name.
		ads = new RevMobIntegrationJS { name = "GameObject" };
		Begin();
	}

	/// <summary>
	/// Every script gets Awake before any gets Start, each pass in creation order.
	/// </summary>
	static void Begin () {
		foreach (string method in new[] {"Awake", "Start"})
			foreach (MonoBehaviour script in MonoBehaviour.live)
				script.Call(method);
	}
}
