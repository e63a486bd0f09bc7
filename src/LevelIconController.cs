using UnityEngine;
using UnityEngine.UI;


public class LevelIconController : MonoBehaviour {
	public int level;
	private int unlockedLevel, m;
	public static bool once;
	public static bool OnlyOnce = true;
	void Start () {
		once = false;
		// OnlyOnce is never set false in this class, so each icon reads the unlocked level in its
		// own Start.
		if(OnlyOnce)
			unlockedLevel = PlayerPrefs.GetInt("BussLevelCompleted",1);
	}
	
	void Update(){
		//when the level is completed 
		//we will make it interactable and the star image will be visible
		if (level <= unlockedLevel) {
			GetComponent<Button> ().enabled = true;
			// Icons with children must have at least three, because index 2 is used.
			if (transform.childCount > 0) {
				transform.GetChild (1).gameObject.SetActive (true);
				transform.GetChild (2).gameObject.SetActive (false);
			}


			// The returned value is discarded; this call stores nothing.
			PlayerPrefs.GetInt ("CurrentLevel", unlockedLevel+1);
		} else {
			GetComponent<Button> ().enabled = false;
			
		}

	}
}
