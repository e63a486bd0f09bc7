/*
 * Handles the in-game pause, game-over and level-complete panels. Each of these freezes time by
 * setting Time.timeScale to 0, disables the RCC_Camera and shows an interstitial, requesting the
 * next one straight away. Resume and Restart set timeScale back to 1. MainMenu loads the menu
 * scene, and the menu resets timeScale itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameOverAndCompleteHandler : MonoBehaviour {
	public GameObject levelComplete;
	public GameObject gameOver;
	public GameObject pausePanel;
	public GameObject RccCanvas;
	public GameObject RccCamera;
	public static GameOverAndCompleteHandler Instance;
	int stars;
	LevelManager TempL;
	int level;
	// Use this for initialization
	void Start () {
		Instance = this;
		level = PlayerPrefs.GetInt("Level");
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
	}

	public void MainMenu(){
		SceneManager.LoadScene ("MainMenu");
	}
	public void Restart(){
		// Reloads the current scene; LevelManager then reads "Level" again and resets the car and
		// timer. Time runs again, as the panels that offer Restart stop it.
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
	public void LevelCompleteFunc(){
		Time.timeScale = 0;
		levelComplete.SetActive (true);
		RccCamera.GetComponent <RCC_Camera>().enabled = false;
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
	}
	public void GameOverFunc(){
		Time.timeScale = 0;
		gameOver.SetActive (true);
		RccCamera.GetComponent <RCC_Camera>().enabled = false;
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
	}
	public void PauseFunc(){
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		RccCanvas.GetComponent<AudioSource> ().enabled = false;
		RccCamera.GetComponent <RCC_Camera>().enabled = false;
		// Unity Ads is tried first. The AdMob interstitial is shown only when no Unity ad is
		// ready.
		if (Advertisement.IsReady()) {
			// Show with default ShowOptions:
			Advertisement.Show ();
		}
		else{
			GoogleMobileAdsScript.Instance.ShowInterstitial ();
			GoogleMobileAdsScript.Instance.RequestInterstitial ();
		}
	}
	public void Resume(){
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		RccCanvas.GetComponent<AudioSource> ().enabled = true;
		// Invoke runs on scaled time, so the camera is re-enabled only once timeScale is 1 again,
		// which the first line of Resume ensures.
		Invoke ("EnableTPSCamera", 0.1f);
	}


	void EnableTPSCamera(){
		RccCamera.GetComponent <RCC_Camera>().enabled = true;
	}
}
