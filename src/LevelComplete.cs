using UnityEngine;


public class LevelComplete : MonoBehaviour {

	public static LevelComplete Instance;
	int unlockedLevel, level;
	public ParticleSystem effect;

	void Start () {
		Instance = this;
		// "BussLevelCompleted" is the highest unlocked level, with 1 as the start; level is the one
		// being played.
		unlockedLevel = PlayerPrefs.GetInt ("BussLevelCompleted",1);
		level = PlayerPrefs.GetInt ("Level");
	}
	
	void OnTriggerStay(Collider col){

	}
	public void LevelCompleteFunc(){
		// Only finishing the highest unlocked level unlocks the next one; replaying an earlier
		// level changes nothing. Example: unlocked 3, finish level 3, stored value becomes 4.
		if (level == unlockedLevel) {
			//when the level completed
			//increament the value of BussLevelCompleted by 1
			PlayerPrefs.SetInt ("BussLevelCompleted", ++level);
		}
	}
}
