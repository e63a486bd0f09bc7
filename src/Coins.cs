/*
 * Adds 6 coins to the stored "Coins" balance when a "Vehicle"-tagged collider enters this trigger,
 * and destroys the coin 0.15 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Coins : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Vehicle") {
			GetComponent<AudioSource> ().enabled = true;
			//money per coin
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 6);
			Invoke ("destroy",0.15f);
		}
	}
	void destroy(){
		Destroy (gameObject);
	}
}
