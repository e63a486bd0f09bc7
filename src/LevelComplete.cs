using UnityEngine;


public class LevelComplete : MonoBehaviour {

	public static LevelComplete Instance;
	int i, j;
	public ParticleSystem effect;

	void Start () {
		Instance = this;
		// "BussLevelCompleted" is the highest unlocked level, with 1 as the start; j is the level
		// being played.
		i = PlayerPrefs.GetInt ("BussLevelCompleted",1);
		j = PlayerPrefs.GetInt ("Level");
	}
	
	void OnTriggerStay(Collider col){

	}
	public void LevelCompleteFunc(){
		// Only finishing the highest unlocked level unlocks the next one; replaying an earlier
		// level changes nothing. Example: unlocked 3, finish level 3, stored value becomes 4.
		if (j == i) {
			//when the level completed
			//increament the value of BussLevelCompleted by 1
			PlayerPrefs.SetInt ("BussLevelCompleted", ++j);
		}
	}
}
