/*
 * Hides a weapon's lock overlay when the parent object's name is stored as Unlocked in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockWeapons : MonoBehaviour {
    public GameObject select;
    public GameObject weaponMoney;
    public GameObject image;

    void Start () {
        if(PlayerPrefs.GetString(transform.parent.gameObject.name,"locked")=="Unlocked"){
            GetComponent<Image>().enabled = false;
            select.GetComponent<Image>().enabled = true;
             weaponMoney.SetActive(false);
             image.SetActive(false);
            // The lock object is removed after its images are hidden; without that saved value it
            // stays in place.
            Destroy(this.gameObject);
        }
    }
}
