// The example host: it does the Unity engine's part for the scripts in src/, so that they run as the
// game joins them. It builds the "MainMenu" and "PlayMode" scenes in code (art is left blank), runs
// the frame loop, turns typed commands into a player's clicks and touches and into the engine's
// physics and animation events, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One Host is meant per process: its constructor writes into the static Engine, PlayerPrefs, Time
/// and ad settings, so a second Host would take over the log and the scene builders and wipe stored
/// values. Run needs the constructor to have loaded a scene first.
/// </summary>
public class Host {
	/// <summary>
	/// Every simulated frame lasts this many real seconds. Wait turns seconds into a frame count
	/// with Math.Round, so "wait 1" runs 50 frames and "wait 0.001" runs none.
	/// </summary>
	const float Step = 0.02f;
	const string Usage = "commands: click NAME, wait SECONDS, speed VALUE, enter STOP, leave, touch NAME, hit NAME, send OBJECT METHOD, ads unity|google on|off";
	readonly TextWriter output;
	/// <summary>
	/// Each function returns one fragment of the status line, and Report drops null or empty
	/// results. The scene builders clear this list and refill it, so only the current scene's
	/// readouts are printed.
	/// </summary>
	readonly List<Func<string>> readouts = new List<Func<string>> ();
	/// <summary>
	/// Log keeps the last line and its count here, so identical lines in a row are printed once.
	/// </summary>
	string lastLog;
	int repeats;
	/// <summary>
	/// The stop collider the bus is in. "enter" sets it and "leave" clears it, and so does building
	/// PlayMode, because a scene load destroys the old stop. While it is set, Wait sends
	/// OnTriggerStay.
	/// </summary>
	GameObject stop;
	/// <summary>
	/// The scene builders set this so that Run adds one more frame before reporting. That frame
	/// lets the new scene's Starts run.
	/// </summary>
	bool loaded;

	/// <summary>
	/// Each line of standard input is one command, until input ends.
	/// </summary>
	public static void Main () {
		Host host = new Host (Console.Out);
		for (string line; (line = Console.ReadLine ()) != null;)
			host.Run (line);
	}

	/// <summary>Starts as a new install: nothing stored, both ad networks serving, the main menu open.</summary>
	public Host (TextWriter output) {
		this.output = output;
		// The log is redirected first, so lines from the Awake calls during the first load are
		// already grouped and flushed by Report.
		Engine.log = Log;
		Engine.scenes ["MainMenu"] = BuildMainMenu;
		Engine.scenes ["PlayMode"] = BuildPlayMode;
		// PlayerPrefs is static and in memory, so clearing it makes each run start with nothing
		// stored.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		MobileAds.servesAds = Advertisement.servesAds = true;
		Advertisement.result = ShowResult.Finished;
		// Load builds the scene at once, and AddComponent calls Awake right away. The following
		// frame runs the Starts before the first report.
		Engine.Load ("MainMenu");
		Engine.Frame (Step);
		Report ();
	}

	public void Run (string line) {
		output.WriteLine ("> " + line);
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The bus is looked up once, before the command runs, as the first active object tagged
		// Vehicle. MainMenu has none, so speed, enter, touch and hit are refused there.
		GameObject bus = GameObject.FindGameObjectWithTag ("Vehicle");
		// Find matches only active-in-hierarchy objects, by creation order. A button under a
		// hidden panel is therefore "not shown", and among same-named buttons the first visible
		// one is taken.
		GameObject target = words.Length > 1 ? GameObject.Find (words [1]) : null;
		float number = 0;
		// The number is parsed with the invariant culture, so "0,5" is not a number. "wait" with
		// no valid number then falls through to the usage text and runs no frame.
		bool isNumber = words.Length > 1 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (words [0] == "wait" && isNumber)
			Wait (number);
		else if (words [0] == "ads" && words.Length == 3 && (words [2] == "on" || words [2] == "off") && (words [1] == "unity" || words [1] == "google")) {
			// The flags are read only when an ad is requested or readiness is checked. An
			// interstitial that is already loaded stays loaded after "ads google off".
			if (words [1] == "unity")
				Advertisement.servesAds = words [2] == "on";
			else
				MobileAds.servesAds = words [2] == "on";
		} else if (words [0] == "leave" && stop == null)
			output.WriteLine ("the bus is in no stop");
		else if (words [0] == "leave") {
			// The bus's behaviours get the stop's collider, as a physics exit would deliver it.
			// Clearing stop afterwards ends the OnTriggerStay messages in Wait.
			bus.SendMessage ("OnTriggerExit", stop.GetComponent<Collider> ());
			stop = null;
		} else if (Array.IndexOf (new [] { "speed", "enter", "touch", "hit" }, words [0]) >= 0 && bus == null)
			output.WriteLine ("there is no bus in this scene");
		else if (words [0] == "speed" && isNumber)
			bus.GetComponent<RCC_CarControllerV3> ().speed = number;
		else if (Array.IndexOf (new [] { "click", "enter", "touch", "hit", "send" }, words [0]) >= 0 && target == null)
			output.WriteLine (words.Length > 1 ? "nothing named " + words [1] + " is shown" : Usage);
		else if (words [0] == "click")
			Click (target);
		else if (words [0] == "enter" && target.GetComponent<Collider> () != null) {
			// The stop is recorded before the enter message. From the next frame on, Wait keeps
			// sending OnTriggerStay for it. A target without a Collider falls through to the usage
			// text.
			stop = target;
			bus.SendMessage ("OnTriggerEnter", stop.GetComponent<Collider> ());
		} else if (words [0] == "touch")
			target.SendMessage ("OnTriggerEnter", bus.GetComponent<Collider> ());
		else if (words [0] == "hit")
			bus.SendMessage ("OnCollisionEnter", new Collision (target));
		else if (words [0] == "send" && words.Length == 3)
			target.SendMessage (words [2]);
		else
			output.WriteLine (Usage);
		// Input, like the events, is taken within a frame.
		if (words [0] != "wait")
			Wait (Step);
		// A scene that has just been loaded is shown after its first frame.
		if (loaded)
			Wait (Step);
		// The flag is cleared only after the extra frame. A load requested during those frames
		// sets it again only once its builder runs.
		loaded = false;
		Report ();
	}

	/// <summary>
	/// Frames at a fixed step of real time. While the bus stands in a stop whose collider is on, the
	/// physics step sends it OnTriggerStay before each frame.
	/// </summary>
	void Wait (float seconds) {
		// The bound is computed from fixed values, so it is the same on each pass. Zero or
		// negative seconds run no frame.
		for (int frame = 0; frame < Math.Round (seconds / Step); frame++) {
			// The bus is found again on each frame, because a scene load at the end of a frame
			// replaces every object.
			GameObject bus = GameObject.FindGameObjectWithTag ("Vehicle");
			// A stop whose collider has been disabled counts as closed and gets no stay messages.
			// The message goes before the frame, so stay handlers run before that frame's Updates.
			if (stop != null && bus != null && stop.activeInHierarchy && stop.GetComponent<Collider> ().enabled)
				bus.SendMessage ("OnTriggerStay", stop.GetComponent<Collider> ());
			Engine.Frame (Step);
		}
	}

	/// <summary>A button can be hit while it is shown, enabled and, where it has an Image, that Image shows.</summary>
	void Click (GameObject target) {
		Button button = target.GetComponent<Button> ();
		Image image = target.GetComponent<Image> ();
		// && binds before ||. A bus panel's Select button whose Image is off can't be clicked, and
		// neither can an object that has no Button at all.
		if (button == null || !button.enabled || image != null && !image.enabled)
			output.WriteLine (target.name + " can't be clicked");
		else
			button.onClick.Invoke ();
	}

	void Log (string line) {
		// Three equal lines in a row are printed as one line ending in "(3 times)". That happens
		// when a different line arrives or when Report flushes.
		if (line == lastLog) {
			repeats++;
			return;
		}
		FlushLog ();
		lastLog = line;
		repeats = 1;
	}

	void FlushLog () {
		if (lastLog != null)
			output.WriteLine (repeats > 1 ? lastLog + " (" + repeats + " times)" : lastLog);
		lastLog = null;
	}

	void Report () {
		// Pending log lines are flushed first, so they appear above the status line they led to.
		FlushLog ();
		string scene = SceneManager.GetActiveScene ().name;
		if (Time.timeScale == 0)
			scene += " (time stopped)";
		// The result is like "[PlayMode (time stopped) | shown: ... | coins ...]": the scene name
		// is always first, then each non-empty readout in the order it was added.
		output.WriteLine ("[" + string.Join (" | ", new [] { scene }.Concat (readouts.Select (r => r ()).Where (r => !string.IsNullOrEmpty (r)))) + "]");
	}

	static string Shown (IEnumerable<GameObject> objects) {
		// A child of a hidden parent is left out even if its own flag is on.
		return string.Join (", ", objects.Where (o => o.activeInHierarchy).Select (o => o.name));
	}

	static IEnumerable<GameObject> Children (GameObject parent) {
		return Enumerable.Range (0, parent.transform.childCount).Select (i => parent.transform.GetChild (i).gameObject);
	}

	/// <summary>
	/// The GameObject constructor registers the object, so creation order is also the search order
	/// of Find and FindGameObjectWithTag.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject (name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive (active);
		return made;
	}

	static GameObject Wire (GameObject target, Action click) {
		// AddComponent has already run any Awake. Fields assigned after it are seen only from
		// Start on, which the frame loop calls once the object is active.
		target.AddComponent<Button> ().onClick.AddListener (() => click ());
		return target;
	}

	/// <summary>A button with a selected (child 0) and an unselected (child 1) look.</summary>
	static GameObject ModeButton (string name, GameObject parent, Action click) {
		// The steering readout reads child 0 as Selected and child 1 as Unselected, so the two
		// Make calls must stay in this order.
		GameObject button = Wire (Make (name, parent), click);
		Make ("Selected", button, false);
		Make ("Unselected", button);
		return button;
	}

	void BuildMainMenu () {
		readouts.Clear ();
		loaded = true;
		// The ads object is made before the canvas, so its Awake has set Instance before
		// CanvasPanelHandler wakes.
		Make ("GoogleAds").AddComponent<GoogleMobileAdsScript> ().interstitialID = "menu-interstitial";
		GameObject canvas = Make ("Canvas");
		canvas.AddComponent<AudioSource> ().enabled = false;
		CanvasPanelHandler menu = canvas.AddComponent<CanvasPanelHandler> ();
		// Each menu button plays the click sound besides its own call.
		Func<GameObject, Action, GameObject> menuButton = (target, click) => Wire (target, () => {
			// The button's own call runs before the click sound. A scene load it requests is
			// deferred to the end of the frame, so the sound still runs on this canvas.
			click ();
			menu.ButtonClickSound ();
		});
		menu.MainMenu = Make ("MainMenu", canvas, false);
		menu.LevelSelection = Make ("LevelSelection", canvas, false);
		menu.loadingPanel = Make ("LoadingPanel", canvas, false);
		menu.settingPanel = Make ("SettingPanel", canvas, false);
		menu.PermissionPanelForMoreApps = Make ("PermissionPanel", canvas, false);
		menu.ResultImage = Make ("ResultImage", canvas);
		Text message = Make ("Message", menu.ResultImage).AddComponent<Text> ();
		menu.coins_Text = Make ("Coins", canvas).AddComponent<Text> ();
		menu.rewardedAdID = "menu-rewarded";
		menu.toggleOn = new Sprite { name = "on" };
		menu.toggleoff = new Sprite { name = "off" };

		menuButton (Make ("Play", menu.MainMenu), () => {
			menu.MainMenu.SetActive (false);
			menu.LevelSelection.SetActive (true);
		});
		menuButton (Make ("Settings", menu.MainMenu), menu.settings);
		menuButton (Make ("FreeCoins", menu.MainMenu), menu.ShowRewardedAd);
		GameObject[] buses = new GameObject [3];
		// Only Bus1's panel starts shown. "Next" hides the current panel and shows buses[car % 3],
		// so Bus3 wraps around to Bus1. The loop variable is copied so each lambda keeps its own
		// number.
		for (int n = 1; n <= 3; n++) {
			int car = n;
			GameObject panel = buses [n - 1] = Make ("Bus" + n, menu.MainMenu, n == 1);
			GameObject select = menuButton (Make ("Select", panel), () => menu.SelectCar (car));
			select.AddComponent<Image> ().enabled = n == 1;
			menuButton (Make ("Next", panel), () => {
				panel.SetActive (false);
				buses [car % 3].SetActive (true);
			});
			if (n == 1)
				continue;
			GameObject price = Make ("VehiclePrice", panel);
			// The price is 300 per step past the first bus: Bus2 costs 300 and Bus3 costs 600.
			// Bus1 has no price and no Buy button.
			Make ("Price", price).AddComponent<Text> ().text = (300 * (n - 1)).ToString ();
			GameObject buy = Make ("Buy", panel);
			buy.AddComponent<Image> ();
			UnlockWeapons unlock = buy.AddComponent<UnlockWeapons> ();
			unlock.select = select;
			unlock.weaponMoney = price;
			unlock.image = Make ("Lock", panel);
			menuButton (buy, () => menu.BuyVehicle (buy));
		}

		LevelIconController[] icons = new LevelIconController [12];
		for (int n = 1; n <= 12; n++) {
			int level = n;
			// The level number is copied per iteration. Each icon gets the children Number, a
			// hidden Open and a shown Locked.
			GameObject icon = menuButton (Make ("Level" + n, menu.LevelSelection), () => menu.PlayLevel (level));
			icons [n - 1] = icon.AddComponent<LevelIconController> ();
			icons [n - 1].level = n;
			Make ("Number", icon);
			Make ("Open", icon, false);
			Make ("Locked", icon);
		}
		menuButton (Make ("Back", menu.LevelSelection), menu.mainMenu);

		loading load = Make ("Loading", menu.loadingPanel).AddComponent<loading> ();
		load.mySlider = load.gameObject.AddComponent<Slider> ();
		load.loadSpeed = 0.5f;

		menu.soundToggle = Make ("Sound", menu.settingPanel).AddComponent<Toggle> ();
		Make ("Icon", menu.soundToggle.gameObject).AddComponent<Image> ();
		// Clicking the toggle flips it, then calls SoundToggle as its value-changed event.
		menuButton (menu.soundToggle.gameObject, () => {
			menu.soundToggle.isOn = !menu.soundToggle.isOn;
			menu.SoundToggle ();
		});
		menu.arrowButton = ModeButton ("Arrows", menu.settingPanel, menu.Arrows);
		menu.steeringButton = ModeButton ("Steering", menu.settingPanel, menu.Steering);
		menu.tiltButton = ModeButton ("Tilt", menu.settingPanel, menu.TiltA);
		menuButton (Make ("Close", menu.settingPanel), menu.settingsClose);

		GameObject[] panels = { menu.MainMenu, menu.LevelSelection, menu.loadingPanel, menu.settingPanel, menu.ResultImage };
		readouts.Add (() => "shown: " + Shown (panels));
		readouts.Add (() => "coins " + menu.coins_Text.text);
		// With no sprite set on the icon, the ?. yields null and the sprite name prints empty.
		readouts.Add (() => "sound " + (menu.soundToggle.isOn ? "on" : "off") + " (" + menu.soundToggle.GetComponentInChildren<Image> ().sprite?.name + " sprite, volume " + AudioListener.volume + ")");
		readouts.Add (() => "steering marked: " + string.Join (", ", new [] { menu.arrowButton, menu.steeringButton, menu.tiltButton }
			.Where (b => b.transform.GetChild (0).gameObject.activeSelf && !b.transform.GetChild (1).gameObject.activeSelf).Select (b => b.name)));
		readouts.Add (() => {
			// Price is searched globally, so it is found only under a bus panel that is currently
			// shown. Bus1 has none, so its line carries no price.
			GameObject bus = buses.FirstOrDefault (b => b.activeInHierarchy), price = GameObject.Find ("Price");
			if (bus == null)
				return null;
			return bus.name + ": " + Shown (Children (bus).Where (o => o.GetComponent<Image> () == null || o.GetComponent<Image> ().enabled))
				+ (price != null ? " price " + price.GetComponent<Text> ().text : "");
		});
		// A level counts as open when its icon's Button is enabled. That is also what Click
		// checks.
		readouts.Add (() => menu.LevelSelection.activeSelf ? "open levels: " + string.Join (",", icons.Where (i => i.GetComponent<Button> ().enabled).Select (i => i.level)) : null);
		readouts.Add (() => menu.loadingPanel.activeSelf ? "loading " + load.mySlider.value.ToString ("0.00", CultureInfo.InvariantCulture) : null);
		// Any colour other than exact red is reported as green.
		readouts.Add (() => menu.ResultImage.activeSelf ? "message \"" + message.text + "\" in " + (message.color.Equals (Color.red) ? "red" : "green") : null);
		readouts.Add (() => canvas.GetComponent<AudioSource> ().enabled ? "click sound playing" : null);
	}

	void BuildPlayMode () {
		readouts.Clear ();
		loaded = true;
		// The old stop object was destroyed with the previous scene.
		stop = null;
		Make ("GoogleAds").AddComponent<GoogleMobileAdsScript> ().interstitialID = "game-interstitial";
		LevelManager manager = Make ("LevelManager").AddComponent<LevelManager> ();
		manager.gameObject.AddComponent<AudioSource> ().enabled = false;
		GameObject mainCamera = Make ("MainCamera");
		RCC_Camera follow = mainCamera.AddComponent<RCC_Camera> ();
		manager.mainCamera = mainCamera.transform;
		GameObject finishCamera = Make ("FinishCamera", null, false), stopCamera = Make ("StopCamera", null, false);
		GameObject ui = Make ("UI");
		manager.coins_Text = Make ("Coins", ui).AddComponent<Text> ();
		manager.timer = Make ("TimerPanel", ui, false);
		manager.TimerObj = Make ("Timer", manager.timer);
		Text time = manager.TimerObj.AddComponent<Text> ();
		manager.TimerObj.AddComponent<Timer> ();
		Timer2 clock = Make ("Clock", ui).AddComponent<Timer2> ();
		clock.clock = clock.gameObject.AddComponent<Image> ();
		clock.clock.fillAmount = 0;
		// Twelve entries of 6 seconds, as many as the levels built below. The fill starts empty.
		clock.timerValue = Enumerable.Repeat (6f, 12).ToArray ();

		manager.car = new GameObject [3];
		for (int n = 0; n < 3; n++) {
			// All three buses start inactive and share the Vehicle tag. The lookups take the first
			// active one, so the commands act on whichever bus was activated.
			GameObject bus = manager.car [n] = Make ("Bus" + (n + 1), null, false);
			bus.tag = "Vehicle";
			bus.AddComponent<Animator> ();
			bus.AddComponent<Rigidbody> ();
			bus.AddComponent<RCC_CarControllerV3> ();
			bus.AddComponent<BoxCollider> ();
			VehicleScript vehicle = bus.AddComponent<VehicleScript> ();
			Make ("Door", bus).transform.position = new Vector3 (2, 0, 3);
			Make ("StopSign", bus);
			vehicle.characters = Make ("Riders", bus);
			vehicle.passengerOut = Make ("PassengersOut", bus);
			for (int i = 1; i <= 4; i++) {
				Make ("Passenger" + i, vehicle.passengerOut, false);
				if (i <= 2)
					Make ("Rider" + i, vehicle.characters, false);
			}
			vehicle.rccMainCamera = mainCamera;
			vehicle.finishedCamera = finishCamera;
			vehicle.stopCamera = stopCamera;
			vehicle.coins_Text = manager.coins_Text;
		}

		manager.Levels = new GameObject [12];
		manager.position = new Vector3 [12];
		manager.rotation = new Vector3 [12];
		for (int n = 0; n < 12; n++) {
			GameObject level = manager.Levels [n] = Make ("Level" + (n + 1), null, false);
			// Level index 2 gets position (200, 0, 0) and a y rotation of 20.
			manager.position [n] = new Vector3 (100 * n, 0, 0);
			manager.rotation [n] = new Vector3 (0, 10 * n, 0);
			GameObject pick = Make ("BusStop_Pick", level), drop = Make ("BusStop_Drop", level);
			// Each tag equals the object's name. Tag lookups skip inactive levels, so they find
			// only the stops of the level that is shown.
			pick.tag = pick.name;
			drop.tag = drop.name;
			pick.AddComponent<BoxCollider> ();
			drop.AddComponent<BoxCollider> ();
			pick.transform.position = new Vector3 (100 * n, 0, 200);
			drop.transform.position = new Vector3 (100 * n + 50, 0, 600);
			drop.transform.localEulerAngles = new Vector3 (0, 90, 0);
			for (int i = 1; i <= 2; i++) {
				GameObject passenger = Make ("Waiting" + i, pick);
				// These are absolute positions, set after the parent was placed. For the first
				// level, Waiting1 is at (6, 0, 200) and Waiting2 at (6, 0, 204).
				passenger.transform.position = new Vector3 (100 * n + 6, 0, 196 + 4 * i);
				passenger.AddComponent<Animator> ();
				passenger.AddComponent<TPassengers> ().In = true;
				Make ("Marker" + i, drop, false);
				Make ("Coin" + i, level).AddComponent<Coins> ().gameObject.AddComponent<AudioSource> ().enabled = false;
			}
			foreach (string traffic in new [] { "Traffic", "VehicleTraffic" }) {
				GameObject car = Make (traffic, level);
				car.tag = traffic;
				car.AddComponent<Rigidbody> ();
			}
		}

		GameOverAndCompleteHandler handler = ui.AddComponent<GameOverAndCompleteHandler> ();
		handler.levelComplete = Make ("LevelCompletePanel", ui, false);
		handler.gameOver = Make ("GameOverPanel", ui, false);
		handler.pausePanel = Make ("PausePanel", ui, false);
		handler.RccCanvas = Make ("RCCCanvas");
		handler.RccCanvas.AddComponent<AudioSource> ();
		handler.RccCamera = mainCamera;
		Make ("LevelEnd").AddComponent<LevelComplete> ();
		// Pause and Resume are wired without the click sound that menu buttons play.
		Wire (Make ("Pause", ui), handler.PauseFunc);
		Wire (Make ("Resume", handler.pausePanel), handler.Resume);
		foreach (GameObject panel in new [] { handler.pausePanel, handler.gameOver, handler.levelComplete }) {
			// Each of the three panels gets its own Restart and Menu. Find returns the first one
			// that is visible, in pause, game over, level complete order.
			Wire (Make ("Restart", panel), handler.Restart);
			Wire (Make ("Menu", panel), handler.MainMenu);
		}

		GameObject[] shown = { handler.levelComplete, handler.gameOver, handler.pausePanel, mainCamera, finishCamera, stopCamera };
		readouts.Add (() => "shown: " + Shown (shown.Concat (manager.Levels)));
		readouts.Add (() => "coins " + manager.coins_Text.text);
		readouts.Add (() => "timer " + time.text);
		readouts.Add (() => "clock " + Math.Round (clock.clock.fillAmount * 100) + "%");
		readouts.Add (() => {
			// This takes the first bus whose own flag is on. Buses have no parent, so that is the
			// same as active in the hierarchy.
			GameObject bus = manager.car.FirstOrDefault (b => b.activeSelf);
			if (bus == null)
				return null;
			VehicleScript vehicle = bus.GetComponent<VehicleScript> ();
			return bus.name + " at " + bus.transform.position + " facing " + bus.transform.localEulerAngles.y + (bus.GetComponent<Rigidbody> ().isKinematic ? " frozen" : "")
				+ (bus.GetComponent<RCC_CarControllerV3> ().enabled ? "" : " controller off") + " speed " + bus.GetComponent<RCC_CarControllerV3> ().speed
				+ " door " + (bus.GetComponent<Animator> ().state ?? "shut") + " riders " + Shown (Children (vehicle.characters).Concat (Children (vehicle.passengerOut)))
				+ " | camera " + (follow.enabled ? "on" : "off") + " follows " + (follow.playerCar == null ? "nothing" : follow.playerCar.gameObject.name) + " at " + follow.distance + "/" + follow.height;
		});
		// RCC_Settings.instance is static, and neither scene loads nor the constructor reset it.
		readouts.Add (() => "steering " + RCC_Settings.instance.controllerType + (RCC_Settings.instance.useSteeringWheelForSteering ? " wheel" : "")
			+ (RCC_Settings.instance.useAccelerometerForSteering ? " tilt" : ""));
		readouts.Add (() => {
			GameObject pick = GameObject.FindGameObjectWithTag ("BusStop_Pick"), drop = GameObject.FindGameObjectWithTag ("BusStop_Drop");
			// With no level shown, no pick stop is found and this readout is left out.
			if (pick == null)
				return null;
			return "pick stop " + (pick.GetComponent<Collider> ().enabled ? "open" : "closed") + string.Concat (Children (pick).Where (p => p.activeSelf).Select (p => ", " + p.name + " " + p.GetComponent<Animator> ().state + " at " + p.transform.position))
				+ " | drop markers " + (drop.transform.GetChild (0).gameObject.activeSelf ? "on" : "off") + (stop != null ? " | bus in " + stop.name : "");
		});
		readouts.Add (() => manager.GetComponent<AudioSource> ().enabled ? "level sound on" : null);
	}
}
