/*
 * Fills a clock image at a per-level rate, and reports time over to the bus once the clock is
 * full.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer2 : MonoBehaviour {
	public float[] timerValue;
	public Image clock;
	private int level;
	private float fillRate;
	private GameObject playerCar;
    private bool once;

    public static Timer2 Instance;

	void  Start () {
        Instance = this;
		level = PlayerPrefs.GetInt("Level",1);
	
		fillRate = timerValue[level-1]/1000;
        once = false;
	}

    void Update () {
		// Lerp(0,1,t) returns t clamped, so a timerValue of 20 adds 0.02 per second and fills the
		// clock in about 50 seconds.
		clock.fillAmount += Mathf.Lerp(0,1,Time.deltaTime*fillRate);
		if(clock.fillAmount == 1 && !once){
            VehicleScript.Instance.TimeOver();
            once = true;
        }
    }
}
