/*
 * Fills a loading slider over time, shows a preloaded interstitial at the halfway mark, and loads
 * the PlayMode scene when the slider is nearly full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class loading : MonoBehaviour {
    public Slider mySlider;
    public float loadSpeed;
    private bool once;

    void Start () {
        mySlider.value = 0;
        once = false;
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }

    void Update () {
        mySlider.value += Time.deltaTime*loadSpeed;
        // The scene check comes first, so if one frame jumps from below 0.5 to 0.95 or more, the
        // ad is never shown.
        if (mySlider.value >= 0.95)
        {
            SceneManager.LoadScene("PlayMode");
        }
        else if(mySlider.value >= 0.5 && !once)
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestInterstitial();
            once = true;
        }
    }
}
