/*
 * Runs the main menu: it restores sound and control choices from PlayerPrefs, switches between the
 * menu, level-selection, settings and loading panels, and sells and selects vehicles with the
 * "Coins" balance. Coins also come from rewarded videos. ShowRewardedAd tries the Unity Ads
 * placement first and falls back to the AdMob rewarded video. AdMob's OnAdRewarded only queues the
 * reward, and Update pays it out. Both paths add 100 coins and show ResultImage until Setoff hides
 * it two seconds later. The "Controls", "CarSelected" and "Level" keys written here are the ones
 * LevelManager reads when the level scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class CanvasPanelHandler : MonoBehaviour {

	public GameObject MainMenu;
	public GameObject LevelSelection;
	public GameObject loadingPanel;
	public GameObject settingPanel;
	public GameObject PermissionPanelForMoreApps;

	/// <summary>
	/// Assigned in Start, so it points at the most recently started handler.
	/// </summary>
	public static CanvasPanelHandler Instance;
	public Toggle soundToggle;
	public Sprite toggleOn;
	public Sprite toggleoff;
	public GameObject arrowButton, tiltButton, steeringButton;
	/// <summary>
	/// Static, so these values outlive a scene reload. Start uses levelPanelOn to pick which panel
	/// opens and mute to set the volume and the toggle.
	/// </summary>
	public static bool levelPanelOn, mute, check;

	//rewarded video_________
	GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
	private bool AdhasShown;
	/// <summary>
	/// Holds a reward between the SDK callback and the next Update. Null means nothing is waiting.
	/// </summary>
	Reward pendingReward;
	public GameObject ResultImage;
	public string rewardedAdID;
	public Text coins_Text;


	void Start () {
		// "Volume" is 1 for sound on and 2 for muted, as SoundToggle writes it. 0 means the key
		// was never set, so a first run starts with sound on.
		if (PlayerPrefs.GetInt("Volume") == 1 || PlayerPrefs.GetInt("Volume") == 0) {
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			AudioListener.volume = 1;
			mute = false;
		} else{
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			AudioListener.volume = 0;
			mute = true;
		}

		// An empty string means no scheme was ever stored. Defaulting to "Arrows" ensures one
		// button is shown as selected.
		if (PlayerPrefs.GetString ("Controls") == string.Empty) {
			PlayerPrefs.SetString ("Controls", "Arrows");
		}
		// Child 0 of each control button is its selected look and child 1 its unselected look.
		// Only the stored scheme's button is changed here; the others keep their scene state.
		if (PlayerPrefs.GetString ("Controls") == "Arrows") {
			arrowButton.transform.GetChild (0).gameObject.SetActive (true);
			arrowButton.transform.GetChild (1).gameObject.SetActive (false);
		} else if (PlayerPrefs.GetString ("Controls") == "Steering") {
			steeringButton.transform.GetChild (0).gameObject.SetActive (true);
			steeringButton.transform.GetChild (1).gameObject.SetActive (false);

		} else if (PlayerPrefs.GetString ("Controls") == "Tilt") {
			tiltButton.transform.GetChild (0).gameObject.SetActive (true);
			tiltButton.transform.GetChild (1).gameObject.SetActive (false);
		}
	

		coins_Text.text = PlayerPrefs.GetInt ("Coins", 10000).ToString();



		Instance = this;
		// The pause, game-over and level-complete panels set timeScale to 0, and returning to the
		// menu from them does not reset it. This line restores it.
		Time.timeScale = 1;
		if (!levelPanelOn) {
			MainMenu.gameObject.SetActive (true);
		} else {
			LevelSelection.gameObject.SetActive (true);
		}
		// mute may carry over from an earlier visit to this scene, so volume, sprite and toggle
		// state are applied again from it.
		if (!mute) {
			AudioListener.volume = 1;
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			soundToggle.isOn = true;
		} else {
			AudioListener.volume = 0;
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleoff;
			soundToggle.isOn = false;
		}

		// Loading an interstitial now means settingsClose has one ready to show.
		GoogleMobileAdsScript.Instance.RequestInterstitial ();

		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		RequestRewardBasedVideo();
		// Subscribed once per Start. OnDestroy removes the handler, so the singleton ad never
		// calls back into a destroyed handler after the scene reloads.
		rewardBasedVideo.OnAdRewarded += QueueReward;
		ResultImage.SetActive (false);
	}

	void OnDestroy () {
		if (rewardBasedVideo != null)
			rewardBasedVideo.OnAdRewarded -= QueueReward;
	}

	public void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedAdID);
	}


	//new sound click
	public void ButtonClickSound(){
		// The click comes from enabling the AudioSource. audioFalse disables it 0.8 s later, so
		// the next click can enable it again.
		GetComponent<AudioSource> ().enabled = true;
		Invoke ("audioFalse", 0.8f);
	}

	void audioFalse(){
		GetComponent<AudioSource> ().enabled = false;
	}
	/// <summary>
	/// Pays a reward queued by the ad SDK, then reads the coin balance every frame, so coins added by
	/// ad callbacks show without any other refresh.
	/// </summary>
	void Update () {
		if (pendingReward != null) {
			Reward args = pendingReward;
			pendingReward = null;
			HandleRewardBasedVideoRewarded (this, args);
		}
		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
	}

	public void PlayLevel(int n){
		// LevelManager.SetUpLevel reads this key. A CarSelected of 0 means no car was ever chosen.
		// Setting it to 1 makes LevelManager activate car[0].
		PlayerPrefs.SetInt ("Level", n);

		if (PlayerPrefs.GetInt ("CarSelected") == 0)
			PlayerPrefs.SetInt ("CarSelected",1);


		if (PlayerPrefs.GetString ("Controls") == string.Empty)
			PlayerPrefs.SetString ("Controls", "Arrows");
		
		loadingPanel.SetActive (true);
	}

	public void mainMenu(){
		LevelSelection.SetActive (false);
		loadingPanel.SetActive (false);
		MainMenu.SetActive (true);
	}
	public void settings(){
		settingPanel.SetActive (true);
	}
	public void settingsClose(){
		settingPanel.SetActive (false);
		// Shows the loaded interstitial and immediately starts loading the next one.
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
	}


	//when toggle button clicked for sound the below function is called
	public void SoundToggle(){

		if (soundToggle.isOn) {
			PlayerPrefs.SetInt ("Volume", 1);
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			AudioListener.volume = 1;
			mute = false;
		} else {
			// Muted is stored as 2, not 0, because Start treats 0 as "never set" and turns sound
			// on.
			PlayerPrefs.SetInt ("Volume", 2);
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleoff;
			AudioListener.volume = 0;
			mute = true;
		}
	}

	public void BuyVehicle(GameObject buyButton){

		// The price is parsed from the text of the object named "VehiclePrice". int.Parse throws
		// if that text is not a whole number. Example: with 5000 coins and a price of 3000, the
		// balance becomes 2000.
		int price = int.Parse(GameObject.Find ("VehiclePrice").GetComponentInChildren<Text> ().text);


		// With too few coins, nothing changes.
		if (PlayerPrefs.GetInt ("Coins", 0) < price) {
		} else {
			
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - price);
			// The unlock is stored under the name of the buy button's parent object.
			PlayerPrefs.SetString (buyButton.transform.parent.gameObject.name, "Unlocked");
			coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();

			buyButton.gameObject.SetActive (false);
			GameObject.Find ("VehiclePrice").SetActive (false);
			GameObject.Find ("Select").GetComponent<Image> ().enabled = true;
		}
	}

	public void SelectCar(int carNumber){

		// Values other than 1 to 3 leave the stored car unchanged.
		if (carNumber == 1) {
			PlayerPrefs.SetInt ("CarSelected", 1);
		} else if (carNumber == 2) {
			PlayerPrefs.SetInt ("CarSelected", 2);
		} else if (carNumber == 3) {
			PlayerPrefs.SetInt ("CarSelected", 3);
		}
	}

	/// <summary>
	/// TiltA, Steering and Arrows each store their scheme and then flip children 0 and 1 of all
	/// three buttons, so only the chosen one shows as selected.
	/// </summary>
	public void TiltA(){
		PlayerPrefs.SetString ("Controls", "Tilt");
		tiltButton.transform.GetChild (0).gameObject.SetActive (true);
		tiltButton.transform.GetChild (1).gameObject.SetActive (false);

		steeringButton.transform.GetChild (0).gameObject.SetActive (false);
		steeringButton.transform.GetChild (1).gameObject.SetActive (true);

		arrowButton.transform.GetChild (0).gameObject.SetActive (false);
		arrowButton.transform.GetChild (1).gameObject.SetActive (true);
	}
	public void Steering(){
		PlayerPrefs.SetString ("Controls", "Steering");

		tiltButton.transform.GetChild (0).gameObject.SetActive (false);
		steeringButton.transform.GetChild (0).gameObject.SetActive (true);

		arrowButton.transform.GetChild (0).gameObject.SetActive (false);
		tiltButton.transform.GetChild (1).gameObject.SetActive (true);
		arrowButton.transform.GetChild (1).gameObject.SetActive (true);


		steeringButton.transform.GetChild (1).gameObject.SetActive (false);
	}
	public void Arrows(){
		PlayerPrefs.SetString ("Controls", "Arrows");

		tiltButton.transform.GetChild (0).gameObject.SetActive (false);
		steeringButton.transform.GetChild (0).gameObject.SetActive (false);

		arrowButton.transform.GetChild (0).gameObject.SetActive (true);
		steeringButton.transform.GetChild (1).gameObject.SetActive (true);
		tiltButton.transform.GetChild (1).gameObject.SetActive (true);


		arrowButton.transform.GetChild (1).gameObject.SetActive (false);
	}
		
	public void ShowRewardedAd()
	{
		// Unity Ads is preferred. The AdMob video is used only when the Unity placement is not
		// ready, and a red message is shown when neither is available.
		if (Advertisement.IsReady ("rewardedVideo")) 
		{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
		}
		else{
			if (this.rewardBasedVideo.IsLoaded ()) {
				this.rewardBasedVideo.Show ();
				// Starts loading the next video right after this one is shown.
				RequestRewardBasedVideo ();
			} else {
				ResultImage.SetActive (true);
				ResultImage.GetComponentInChildren<Text> ().color = Color.red;
				ResultImage.GetComponentInChildren<Text> ().text = "Sorry, the ad is not available";
				Invoke ("Setoff", 2f);
			}
		}
	}

	// when showing resukt then it call
	private void HandleShowResult (ShowResult result)
	{
		// Only Finished pays coins. Skipped and Failed only log.
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
				ResultImage.SetActive (true);
				ResultImage.GetComponentInChildren<Text> ().color = Color.green;
				ResultImage.GetComponentInChildren<Text> ().text = "Great, you have been rewarded with 100 coins";
				Invoke ("Setoff", 2f);


				// GetInt without a default returns 0 for a missing key. Example: 250 coins become
				// 350.
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	// The SDK raises OnAdRewarded off Unity's main thread, where the Unity API can't be used, so the
	// reward waits for the next Update.
	void QueueReward (object sender, Reward args)
	{
		pendingReward = args;
	}
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// The reward type and amount from the ad network are not used; the payout is always 100
		// coins.
		ResultImage.SetActive (true);
		ResultImage.GetComponentInChildren<Text> ().color = Color.green;
		ResultImage.GetComponentInChildren<Text> ().text = "Great, you have been rewarded with 100 coins";
		Invoke ("Setoff", 2f);
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100);
	}
	/// <summary>
	/// Shared by every ResultImage message, whether green or red.
	/// </summary>
	void Setoff()
	{
		ResultImage.SetActive (false);
		AdhasShown = false;
	}
}
