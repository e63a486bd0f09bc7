/*
 * Counts a minutes:seconds clock down each frame into a UI Text, and reports game over once
 * minutes drop below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    public Text CounterText;
    public float seconds;
    public float minutes ;
    public bool timeOver;

    void Start () {
        CounterText = GetComponent<Text> ();
    }
    void Update () {
        if(timeOver == false){
            seconds -= Time.deltaTime;
            // Example: minutes 1 and seconds 0.5 become 0:59 after half a second; about 59 seconds
            // later minutes reaches -1, which sets timeOver.
            if(seconds <= 0) {
                minutes--;
                seconds = 59;
            }
            if(minutes < 0){
                timeOver = true;
            }
        }
        else if(timeOver == true){
            minutes = 0;
            seconds = 0;
            GameOverAndCompleteHandler.Instance.GameOverFunc();
            // Game over is shown once; the timer stops after this frame's 00:00.
            enabled = false;
        }
        CounterText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
