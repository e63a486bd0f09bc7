/*
 * Plays the game's menu and level scenes through text commands given to a Host, which writes its
 * log into a shared StringWriter, and checks the results in PlayerPrefs, scene objects, engine
 * settings and counts of log lines. xUnit builds a new class instance for each test, so each test
 * gets its own writer and Host. Helpers reload the menu, enter a level with its unlock raised
 * first, and look objects up by name or tag at the moment they are read. Tests disable parallel
 * runs because they all share static engine state such as the active scene, PlayerPrefs and
 * Time.timeScale.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, as Unity is: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, played through the example host's scenes from a new install, then the rules
/// they rest on.
/// </summary>
public class JobTests {
	/// <summary>
	/// Keeps everything the host has logged since this test began, so Count totals are cumulative
	/// over the whole test.
	/// </summary>
	readonly StringWriter output = new StringWriter ();
	readonly Host host;

	public JobTests () {
		host = new Host (output);
	}

	/// <summary>
	/// Commands run strictly in order, each returning before the next starts, so wait times add up.
	/// For example, "wait 1.1" then "wait 0.9" leaves the test 2 seconds in.
	/// </summary>
	void Run (params string[] commands) {
		foreach (string command in commands)
			host.Run (command);
	}

	int Count (string line) {
		// Regex.Escape makes the line match literally, so '.' or '-' in it match only themselves.
		// The result counts non-overlapping hits in all output so far.
		return Regex.Matches (output.ToString (), Regex.Escape (line)).Count;
	}

	void ReopenMenu () {
		// The short wait lets the reloaded menu run its start-up before the next assertion reads
		// what it applied.
		SceneManager.LoadScene ("MainMenu");
		Run ("wait 0.02");
	}

	/// <summary>From the menu into level n, with the bus and steering stored beforehand.</summary>
	void PlayLevel (int n) {
		// Math.Max never lowers a stored unlock, with 1 as the default when nothing is stored.
		// PlayLevel(3) on a new install stores 3 so Level3 is clickable, while a test that stored
		// 4 keeps 4 through PlayLevel(2).
		PlayerPrefs.SetInt ("BussLevelCompleted", System.Math.Max (n, PlayerPrefs.GetInt ("BussLevelCompleted", 1)));
		// Two seconds covers the loading delay, which the loading test shows ends between 1.1 and
		// 2 seconds after the click.
		Run ("click Play", "click Level" + n, "wait 2");
		Assert.Equal ("PlayMode", SceneManager.GetActiveScene ().name);
	}

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	/// <summary>
	/// These lookups run afresh on every read, so they follow objects that are replaced by a
	/// restart or a scene reload.
	/// </summary>
	static CanvasPanelHandler Menu { get { return CanvasPanelHandler.Instance; } }
	static GameObject Bus { get { return GameObject.FindGameObjectWithTag ("Vehicle"); } }
	static GameObject Pick { get { return GameObject.FindGameObjectWithTag ("BusStop_Pick"); } }
	static GameObject Drop { get { return GameObject.FindGameObjectWithTag ("BusStop_Drop"); } }
	static string DoorState { get { return Bus.GetComponent<Animator> ().state; } }
	/// <summary>
	/// A kinematic rigidbody is how these tests tell that the bus is held still.
	/// </summary>
	static bool Frozen { get { return Bus.GetComponent<Rigidbody> ().isKinematic; } }

	static bool Marked (GameObject button) {
		// A button counts as marked only when its first child is shown and its second is hidden.
		return button.transform.GetChild (0).gameObject.activeSelf && !button.transform.GetChild (1).gameObject.activeSelf;
	}

	// MainMenu scene

	[Fact]
	public void OpeningTheMenuAppliesWhatIsStored () {
		// On a new install the menu starts with Arrows steering, full volume, zero coins and a
		// rewarded video already loaded.
		Assert.True (Menu.MainMenu.activeSelf);
		Assert.Equal ("Arrows", PlayerPrefs.GetString ("Controls"));
		Assert.True (Marked (Menu.arrowButton));
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("0", Find ("Coins").GetComponent<Text> ().text);
		Assert.True (RewardBasedVideoAd.Instance.IsLoaded ());

		// A stored Volume of 2 means muted, as the checks after the reload show. A stored 1 means
		// sound on.
		PlayerPrefs.SetInt ("Volume", 2);
		PlayerPrefs.SetString ("Controls", "Tilt");
		PlayerPrefs.SetInt ("Coins", 500);
		ReopenMenu ();
		Assert.True (CanvasPanelHandler.mute);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Marked (Menu.tiltButton));
		Assert.Equal ("500", Find ("Coins").GetComponent<Text> ().text);
	}

	[Fact]
	public void SoundToggleIsStoredAndHolds () {
		// One Sound click changes the stored Volume from 1 to 2, swaps in the off sprite and
		// silences the listener.
		Run ("click Settings", "click Sound");
		Assert.Equal (2, PlayerPrefs.GetInt ("Volume"));
		Assert.Same (Menu.toggleoff, Menu.soundToggle.GetComponentInChildren<Image> ().sprite);
		Assert.Equal (0, AudioListener.volume);
		ReopenMenu ();
		Assert.False (Menu.soundToggle.isOn);
		Assert.Same (Menu.toggleoff, Menu.soundToggle.GetComponentInChildren<Image> ().sprite);
		Run ("click Settings", "click Sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("Volume"));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void SteeringModeMarksExactlyOneButton () {
		Run ("click Settings");
		foreach (string mode in new [] { "Steering", "Tilt", "Arrows" }) {
			Run ("click " + mode);
			Assert.Equal (mode, PlayerPrefs.GetString ("Controls"));
			// Button names equal the mode strings, so exactly the clicked mode's button must be
			// marked.
			foreach (GameObject button in new [] { Menu.arrowButton, Menu.steeringButton, Menu.tiltButton })
				Assert.Equal (button.name == mode, Marked (button));
		}
	}

	[Fact]
	public void SettingsPanelOpensAndClosesWithAnInterstitial () {
		Run ("click Settings");
		Assert.True (Menu.settingPanel.activeSelf);
		// Two open-and-close rounds must log two menu interstitials.
		Run ("click Close", "click Settings", "click Close");
		Assert.False (Menu.settingPanel.activeSelf);
		Assert.Equal (2, Count ("Interstitial menu-interstitial shown"));
	}

	[Fact]
	public void LevelListOpensUpToTheHighestUnlockedLevel () {
		// A stored value of 3 makes levels up to Level3 clickable. Level3 shows its second child
		// and hides its third, while Level4 stays disabled.
		PlayerPrefs.SetInt ("BussLevelCompleted", 3);
		Run ("click Play");
		Assert.True (Find ("Level3").GetComponent<Button> ().enabled);
		Assert.True (Find ("Level3").transform.GetChild (1).gameObject.activeSelf);
		Assert.False (Find ("Level3").transform.GetChild (2).gameObject.activeSelf);
		Assert.False (Find ("Level4").GetComponent<Button> ().enabled);
		// The host refuses a disabled button and logs the refusal, so no loading panel appears.
		Run ("click Level4");
		Assert.Contains ("Level4 can't be clicked", output.ToString ());
		Assert.False (Menu.loadingPanel.activeSelf);
	}

	[Fact]
	public void PlayingALevelStoresItAndShowsTheLoadingPanel () {
		// Choosing a level stores its number and the default bus 1 and steering mode along with
		// it.
		PlayerPrefs.SetInt ("BussLevelCompleted", 2);
		Run ("click Play", "click Level2");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CarSelected"));
		Assert.Equal ("Arrows", PlayerPrefs.GetString ("Controls"));
		Assert.True (Menu.loadingPanel.activeSelf);
	}

	[Fact]
	public void LoadingShowsOneInterstitialThenLoadsTheLevel () {
		// At 1.1 s the slider is at least half full and the menu is still active. By 2 s PlayMode
		// is active, with only one interstitial shown in between.
		Run ("click Play", "click Level1", "wait 1.1");
		Assert.True (Find ("Loading").GetComponent<Slider> ().value >= 0.5f);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Run ("wait 0.9");
		Assert.Equal ("PlayMode", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, Count ("Interstitial menu-interstitial shown"));
	}

	[Fact]
	public void BackFromTheLevelList () {
		Run ("click Play", "click Back");
		Assert.True (Menu.MainMenu.activeSelf);
		Assert.False (Menu.LevelSelection.activeSelf);
	}

	[Fact]
	public void BuyingABusTakesItsPriceOnlyWhenTheCoinsSuffice () {
		// Bus2 costs 300: 299 coins buy nothing, while 300 coins buy it and leave 0.
		PlayerPrefs.SetInt ("Coins", 299);
		Run ("click Next", "click Buy");
		Assert.Equal (299, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("", PlayerPrefs.GetString ("Bus2"));
		Assert.NotNull (Find ("Buy"));

		PlayerPrefs.SetInt ("Coins", 300);
		Run ("click Buy");
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Unlocked", PlayerPrefs.GetString ("Bus2"));
		Assert.Null (Find ("Buy"));
		// Once bought, the price and Buy objects are removed and Select becomes visible.
		Assert.Null (Find ("VehiclePrice"));
		Assert.True (Find ("Select").GetComponent<Image> ().enabled);
	}

	[Fact]
	public void BoughtBusesStayUnlocked () {
		// A stored "Unlocked" for Bus3, reached with two Next clicks, hides its lock, price and
		// Buy button on sight.
		PlayerPrefs.SetString ("Bus3", "Unlocked");
		Run ("click Next", "click Next");
		Assert.Null (Find ("Lock"));
		Assert.Null (Find ("VehiclePrice"));
		Assert.Null (Find ("Buy"));
		Assert.True (Find ("Select").GetComponent<Image> ().enabled);
	}

	[Fact]
	public void SelectingABusStoresOnlyNumbersOneToThree () {
		// Bus2 is locked, so its Select cannot be clicked. Two more Next clicks reach a bus whose
		// Select stores 1.
		Run ("click Next", "click Select");
		Assert.Contains ("Select can't be clicked", output.ToString ());
		Run ("click Next", "click Next", "click Select");
		Assert.Equal (1, PlayerPrefs.GetInt ("CarSelected"));
		// Calls with 0 and 4 fall outside 1 to 3 and leave the stored choice unchanged.
		Menu.SelectCar (0);
		Menu.SelectCar (4);
		Assert.Equal (1, PlayerPrefs.GetInt ("CarSelected"));
	}

	[Fact]
	public void RewardedAdsPayFromUnityAdsElseGoogleElseSaySorry () {
		// Unity Ads pays 100 coins first, with a green message that hides itself within about 2
		// seconds.
		Run ("click FreeCoins");
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));
		Text message = Menu.ResultImage.GetComponentInChildren<Text> ();
		Assert.Equal (Color.green, message.color);
		Run ("wait 2.1");
		Assert.False (Menu.ResultImage.activeSelf);

		// With Unity Ads off, Google's loaded video pays instead and is then used up. With both
		// networks off, no coins are paid and a red apology is shown.
		Run ("ads unity off", "ads google off", "click FreeCoins");
		Assert.Equal (200, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Great, you have been rewarded with 100 coins", message.text);
		Assert.False (RewardBasedVideoAd.Instance.IsLoaded ());
		Run ("click FreeCoins");
		Assert.Equal (200, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Sorry, the ad is not available", message.text);
		Assert.Equal (Color.red, message.color);
	}

	[Fact]
	public void UnityAdsSkippedOrFailedPayNothing () {
		// A Skipped or a Failed result from Unity Ads pays nothing and shows no result image.
		foreach (ShowResult result in new [] { ShowResult.Skipped, ShowResult.Failed }) {
			Advertisement.result = result;
			Run ("click FreeCoins");
		}
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		Assert.False (Menu.ResultImage.activeSelf);
	}

	[Fact]
	public void RewardIsPaidOnceAfterGoingBackToTheMenu () {
		PlayLevel (1);
		// After a trip through a level and back, one click must still add exactly 100 coins, not
		// one payment for each menu load.
		Run ("click Pause", "click Menu", "ads unity off", "click FreeCoins");
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void ButtonClickSoundPlaysForAMoment () {
		// The click sound is enabled by a button press and turned off again within 0.8 s.
		AudioSource sound = Menu.GetComponent<AudioSource> ();
		Run ("click Settings");
		Assert.True (sound.enabled);
		Run ("wait 0.8");
		Assert.False (sound.enabled);
	}

	// PlayMode scene

	[Fact]
	public void LevelSetUpPlacesTheChosenBusWithItsCameraSteeringAndTime () {
		// Bus 3 with Steering mode must produce the object named Bus3, mobile controls driven by
		// the steering wheel, and only the Level2 layout, placed at (100,0,0) and turned 10
		// degrees.
		PlayerPrefs.SetInt ("CarSelected", 3);
		PlayerPrefs.SetString ("Controls", "Steering");
		PlayerPrefs.SetInt ("Coins", 40);
		PlayLevel (2);
		Assert.Equal ("Bus3", Bus.name);
		RCC_Camera follow = Find ("MainCamera").GetComponent<RCC_Camera> ();
		Assert.Same (Bus.transform, follow.playerCar);
		// These are the follow distance and height the level gives the camera.
		Assert.Equal (16, follow.distance);
		Assert.Equal (6.5f, follow.height);
		Assert.Equal (RCC_Settings.ControllerType.Mobile, RCC_Settings.instance.controllerType);
		Assert.True (RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.NotNull (Find ("Level2"));
		Assert.Null (Find ("Level1"));
		Assert.Equal (new Vector3 (100, 0, 0), Bus.transform.position);
		Assert.Equal (new Vector3 (0, 10, 0), Bus.transform.localEulerAngles);
		Assert.StartsWith ("02:", Find ("Timer").GetComponent<Text> ().text);
		Assert.Equal ("40", Find ("Coins").GetComponent<Text> ().text);
	}

	[Fact]
	public void EachControlsValueReachesTheCarSettings () {
		// Tilt enables the accelerometer and Arrows enables neither option. Leaving through Pause
		// and Menu lets the next PlayLevel start from the menu again.
		foreach (string mode in new [] { "Tilt", "Arrows" }) {
			PlayerPrefs.SetString ("Controls", mode);
			PlayLevel (1);
			Assert.Equal (mode == "Tilt", RCC_Settings.instance.useAccelerometerForSteering);
			Assert.False (RCC_Settings.instance.useSteeringWheelForSteering);
			Run ("click Pause", "click Menu");
		}
	}

	[Fact]
	public void CountdownWrapsMinutesAndEndsInGameOver () {
		PlayLevel (3);
		Text time = Find ("Timer").GetComponent<Text> ();
		// Level 3 starts at 01:59. At 59.5 s the seconds have rolled into minute 00, and at 118.5
		// s the text reads 00:00 with the game-over panel shown.
		Assert.Equal ("01:59", time.text);
		Run ("wait 59.5");
		Assert.StartsWith ("00:5", time.text);
		Run ("wait 59");
		Assert.Equal ("00:00", time.text);
		Assert.True (GameOverAndCompleteHandler.Instance.gameOver.activeSelf);
	}

	[Fact]
	public void FullClockFreezesTheBusThenEndsTheGame () {
		PlayLevel (1);
		// After 166.6 s the clock image is full, the bus is held and its controller is off. The
		// game-over panel follows within another half second.
		Run ("wait 166.6");
		Assert.Equal (1, Find ("Clock").GetComponent<Image> ().fillAmount);
		Assert.True (Frozen);
		Assert.False (Bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.False (GameOverAndCompleteHandler.Instance.gameOver.activeSelf);
		Run ("wait 0.5");
		Assert.True (GameOverAndCompleteHandler.Instance.gameOver.activeSelf);
	}

	[Fact]
	public void PickUpStopRunsItsTimeline () {
		PlayLevel (1);
		// At speed 1 the pick-up stop snaps the bus onto the stop by 1.5 s under a stop camera. It
		// pays 50 coins by 10 s, closes the door by 12 s, and by 15 s has released the bus.
		Run ("speed 1", "enter BusStop_Pick", "wait 1.5");
		Assert.Equal (Pick.transform.position, Bus.transform.position);
		Assert.True (Frozen);
		Assert.NotNull (Find ("StopCamera"));
		Run ("wait 8.5");
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));
		Run ("wait 2");
		Assert.Equal ("DoorClose", DoorState);
		Run ("wait 3");
		Assert.False (Frozen);
		// Afterwards the pick-up stop's collider is off, the drop-off stop's first two children
		// are shown and the main camera is back.
		Assert.False (Bus.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (Pick.GetComponent<Collider> ().enabled);
		Assert.True (Drop.transform.GetChild (0).gameObject.activeSelf && Drop.transform.GetChild (1).gameObject.activeSelf);
		Assert.NotNull (Find ("MainCamera"));
	}

	[Fact]
	public void PassengersBoardASlowBusOnAStop () {
		PlayLevel (1);
		GameObject passenger = Find ("Waiting1");
		Vector3 start = passenger.transform.position;
		// At speed 5 the waiting passenger stays idle, while at speed 1 it starts walking. The
		// door is open 3.6 s after entering.
		Run ("speed 5", "enter BusStop_Pick", "wait 0.5");
		Assert.Equal ("Idle", passenger.GetComponent<Animator> ().state);
		Run ("speed 1", "wait 0.5");
		Assert.Equal ("Walk", passenger.GetComponent<Animator> ().state);
		Assert.NotEqual (start, passenger.transform.position);
		Run ("wait 2.6");
		Assert.Equal ("DoorOpen", DoorState);
		// A touched passenger climbs in, is gone 1.3 s later, and the bus's first seat child is
		// shown.
		Run ("touch Waiting1");
		Assert.Equal ("Ascending", passenger.GetComponent<Animator> ().state);
		Run ("wait 1.3");
		Assert.Null (Find ("Waiting1"));
		Assert.True (VehicleScript.Instance.characters.transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void DropOffCompletesTheLevelAndUnlocksTheNext () {
		PlayLevel (1);
		// The drop-off timeline snaps the bus in by 1 s, opens the door at 2.5 s, shows a rider at
		// 6 s, and closes the door with 80 coins paid at 10 s.
		Run ("enter BusStop_Drop", "wait 1");
		Assert.Equal (Drop.transform.position, Bus.transform.position);
		Assert.NotNull (Find ("FinishCamera"));
		Run ("wait 1.5");
		Assert.Equal ("DoorOpen", DoorState);
		Run ("wait 3.5");
		Assert.True (VehicleScript.Instance.passengerOut.transform.GetChild (1).gameObject.activeSelf);
		Run ("wait 4");
		Assert.Equal ("DoorClose", DoorState);
		Assert.Equal (80, PlayerPrefs.GetInt ("Coins"));
		Run ("wait 2");
		// At 12 s the complete panel shows, time stops, one game interstitial is logged and the
		// unlock rises from 1 to 2.
		Assert.True (GameOverAndCompleteHandler.Instance.levelComplete.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Count ("Interstitial game-interstitial shown"));
		Assert.Equal (2, PlayerPrefs.GetInt ("BussLevelCompleted"));
	}

	[Fact]
	public void ReplayedLevelUnlocksNothingAndDropsItsOwnPassengers () {
		// With 4 already stored, completing level 2 leaves 4. Only the third and fourth riders of
		// passengerOut are shown.
		PlayerPrefs.SetInt ("BussLevelCompleted", 4);
		PlayLevel (2);
		Run ("enter BusStop_Drop", "wait 12.1");
		Assert.True (GameOverAndCompleteHandler.Instance.levelComplete.activeSelf);
		Assert.Equal (4, PlayerPrefs.GetInt ("BussLevelCompleted"));
		Transform riders = VehicleScript.Instance.passengerOut.transform;
		Assert.Equal (new [] { false, false, true, true }, new [] { 0, 1, 2, 3 }.Select (i => riders.GetChild (i).gameObject.activeSelf));
	}

	[Fact]
	public void CrashEndsTheGame () {
		PlayLevel (1);
		// Hitting Traffic holds the bus, turns off its controller and replaces the main camera
		// with the finish camera. Game over follows within 6 s.
		Run ("hit Traffic");
		Assert.True (Frozen);
		Assert.False (Bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.NotNull (Find ("FinishCamera"));
		Assert.Null (Find ("MainCamera"));
		Run ("wait 6");
		Assert.True (GameOverAndCompleteHandler.Instance.gameOver.activeSelf);

		// After Restart, hitting VehicleTraffic holds the other vehicle rather than the bus, yet
		// still ends the game within 6 s.
		Run ("click Restart", "hit VehicleTraffic");
		Assert.True (Find ("VehicleTraffic").GetComponent<Rigidbody> ().isKinematic);
		Assert.False (Frozen);
		Run ("wait 6");
		Assert.True (GameOverAndCompleteHandler.Instance.gameOver.activeSelf);
	}

	[Fact]
	public void CoinPickupAddsSixCoins () {
		PlayLevel (1);
		// Coins are set after the level loads, so the pickup is the only change: 10 plus 6 gives
		// 16. The coin itself is gone within 0.15 s.
		PlayerPrefs.SetInt ("Coins", 10);
		Run ("touch Coin1");
		Assert.Equal (16, PlayerPrefs.GetInt ("Coins"));
		Run ("wait 0.15");
		Assert.Null (Find ("Coin1"));
	}

	[Fact]
	public void PauseShowsAnAdOfEitherNetworkAndResumeRestores () {
		PlayLevel (1);
		GameObject canvas = GameOverAndCompleteHandler.Instance.RccCanvas;
		RCC_Camera follow = Find ("MainCamera").GetComponent<RCC_Camera> ();
		// Pause stops time, shows the panel, mutes the canvas audio, stops the camera and logs one
		// Unity Ads video.
		Run ("click Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("PausePanel"));
		Assert.False (canvas.GetComponent<AudioSource> ().enabled);
		Assert.False (follow.enabled);
		Assert.Equal (1, Count ("Unity Ads video video shown"));
		Run ("click Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("PausePanel"));
		Assert.True (canvas.GetComponent<AudioSource> ().enabled);
		// Resume restores time and audio at once, but the camera comes back only after 0.1 s.
		Assert.False (follow.enabled);
		Run ("wait 0.1");
		Assert.True (follow.enabled);

		// With Unity Ads off, pausing shows a game interstitial and logs no second Unity Ads line.
		Run ("ads unity off", "click Pause");
		Assert.Equal (1, Count ("Unity Ads video"));
		Assert.Equal (1, Count ("Interstitial game-interstitial shown"));
	}

	[Fact]
	public void RestartSetsTheLevelUpAgainAndMenuGoesBack () {
		PlayLevel (2);
		// Restart after 5 s rebuilds level 2 with a fresh 02:30 timer that counts down again. Menu
		// returns to the MainMenu scene.
		Run ("wait 5", "click Pause", "click Restart");
		Assert.NotNull (Find ("Level2"));
		Text time = Find ("Timer").GetComponent<Text> ();
		Assert.Equal ("02:30", time.text);
		Run ("wait 1");
		Assert.Equal ("02:29", time.text);
		Run ("click Pause", "click Menu");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void AnimationEventsStopAndStartTheBusAndTurnSoundOn () {
		PlayLevel (1);
		// Messages sent by name to LevelManager turn the bus controller off and on and enable its
		// audio.
		Run ("send LevelManager carStops");
		Assert.False (Bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Run ("send LevelManager carStarts");
		Assert.True (Bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Run ("send LevelManager SoundOn");
		Assert.True (Find ("LevelManager").GetComponent<AudioSource> ().enabled);
	}
}
