/*
 * Sets up the level scene from the choices the menu stored. It activates the car chosen by
 * "CarSelected" and points the RCC_Camera at it. It maps "Controls" to RCC steering settings. It
 * then enables the level object for "Level", moves the vehicle to that level's start pose and sets
 * the level's time limit on Timer. The coin text is refreshed every frame so that pickups show at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Levels, position and rotation are indexed in parallel by level - 1. Levels 1 to 12 need at
	/// least 12 entries in each array.
	/// </summary>
	public GameObject[] Levels;
	public Vector3[] position;
	public Vector3[] rotation;

	public Transform mainCamera;
	public GameObject[] car;
	public Text coins_Text;
	public GameObject TimerObj, timer;

	int level;
	public bool keyboard;



	void Awake () {
	}

	// Use this for initialization
	void Start () {

		// CarSelected 1, 2 or 3 activates car[0], car[1] or car[2]. The third car uses a farther,
		// higher camera (16 and 6.5 instead of 14 and 6). Any other value activates no car and
		// leaves the camera target unset.
		if (PlayerPrefs.GetInt ("CarSelected") == 1) {
			car [0].SetActive (true);
			mainCamera.GetComponent<RCC_Camera> ().playerCar = car [0].transform;

			mainCamera.GetComponent <RCC_Camera> ().distance = 14;
			mainCamera.GetComponent <RCC_Camera> ().height = 6;
		} else if (PlayerPrefs.GetInt ("CarSelected") == 2) {
			car [1].SetActive (true);
			mainCamera.GetComponent<RCC_Camera>().playerCar = car [1].transform;

			mainCamera.GetComponent <RCC_Camera> ().distance = 14;
			mainCamera.GetComponent <RCC_Camera> ().height = 6;
		} else if (PlayerPrefs.GetInt ("CarSelected") == 3) {
			car [2].SetActive (true);
			mainCamera.GetComponent<RCC_Camera>().playerCar = car [2].transform;

			mainCamera.GetComponent <RCC_Camera> ().distance = 16;
			mainCamera.GetComponent <RCC_Camera> ().height =6.5f;
		}


		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString();
		// MobileController sets the RCC settings before SetUpLevel places the car and starts the
		// level timer.
		MobileController ();
		SetUpLevel ();
	}


	void Update () {
		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
	}

	void MobileController(){
		// The inspector flag chooses keyboard or mobile input. "Controls" then selects the mobile
		// steering mode. An unknown value leaves the RCC steering settings as they were.
		if (keyboard)
			RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Keyboard;
		else
			RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
		
		if (PlayerPrefs.GetString ("Controls") == "Arrows") {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = false;
		}
		else if (PlayerPrefs.GetString ("Controls") == "Steering") {
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			RCC_Settings.instance.useAccelerometerForSteering = false;
		}
		else if (PlayerPrefs.GetString ("Controls") == "Tilt") {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = true;
		}
	}


	void SetUpLevel(){
		
		// Defaults to level 1 when the key is missing. A value outside 1 to 12 matches no case, so
		// no level, start pose or timer is set.
		level = PlayerPrefs.GetInt ("Level", 1);

		switch (level) {
		case 1:
			Levels [0].gameObject.SetActive (true);
			// FindGameObjectWithTag finds only active objects. Because Start activated just the
			// chosen car before this call, the chosen car is the one that gets moved.
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [0];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [0];
			timer.gameObject.SetActive (true);
			// Each case sets its own limit. For example, level 4 gets 1 minute 50 seconds.
			TimerObj.GetComponent<Timer> ().minutes = 3;
			TimerObj.GetComponent<Timer> ().seconds = 00;
			break;
		case 2:
			Levels [1].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [1];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [1];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 30;
			break;
		case 3:
			Levels [2].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [2];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [2];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 00;
			break;
		case 4:
			Levels [3].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [3];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [3];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 1;
			TimerObj.GetComponent<Timer> ().seconds = 50;
			break;
		case 5:
			Levels [4].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [4];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [4];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 1;
			TimerObj.GetComponent<Timer> ().seconds = 30;
			break;
		case 6:
			Levels [5].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [5];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [5];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 1;
			TimerObj.GetComponent<Timer> ().seconds = 25;
			break;
		case 7:
			Levels [6].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [6];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [6];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 00;
			break;
		case 8:
			Levels [7].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [7];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [7];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 30;
			break;
		case 9:
			Levels [8].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [8];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [8];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 50;
			break;
		case 10:
			Levels [9].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [9];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [9];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 30;
			break;
		case 11:
			Levels [10].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [10];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [10];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 40;
			break;
		case 12:
			Levels [11].gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("Vehicle").transform.position = position [11];
			GameObject.FindGameObjectWithTag ("Vehicle").transform.localEulerAngles = rotation [11];
			timer.gameObject.SetActive (true);
			TimerObj.GetComponent<Timer> ().minutes = 2;
			TimerObj.GetComponent<Timer> ().seconds = 45;
			break;



		}
	}



	//functions from timer script
	void carStops(){
		// Indexes by CarSelected - 1, so CarSelected 2 stops car[1]. This needs CarSelected to be
		// between 1 and car.Length.
		car[PlayerPrefs.GetInt ("CarSelected")-1].GetComponent <RCC_CarControllerV3>().enabled = false;
	}
	void carStarts(){
		car[PlayerPrefs.GetInt ("CarSelected")-1].GetComponent <RCC_CarControllerV3>().enabled = true;
	}
	void SoundOn(){
		GetComponent<AudioSource> ().enabled = true;
	}
}
