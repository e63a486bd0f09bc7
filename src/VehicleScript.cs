/*
 * Runs the bus's stop sequences and end states. Staying inside the pickup trigger schedules a
 * timed chain, once, that parks the bus, pays coins, closes the door and hands driving back.
 * Staying in the drop trigger schedules a second chain that parks the bus, shows the passengers
 * leaving for the current level, pays coins and completes the level. Hitting traffic, or a
 * TimeOver call from the clock, freezes the bus and ends the game. Passenger scripts read the
 * static Instance and busOnStop, and they also call DoorOpen.
 */
using UnityEngine;
using UnityEngine.UI;


public class VehicleScript : MonoBehaviour {
    public GameObject rccMainCamera;
    public GameObject finishedCamera;
    public GameObject characters;
    public GameObject passengerOut;
    public GameObject stopCamera;

    public static VehicleScript Instance;

    public Text coins_Text;

    /// <summary>
    /// camCheck and check each guard one stop's Invoke chain, because OnTriggerStay fires on every
    /// physics step while the bus is inside a trigger.
    /// </summary>
    bool camCheck, check;
    bool doorOpenCheck, doorCloseCheck;
    public bool busOnStop;
    private Animator anim;
    public bool stopCheck;


    void Start()
    {
        anim = GetComponent<Animator>();
        Instance = this;
        doorOpenCheck = false;
        doorCloseCheck = false;
        camCheck = true;
        check = false;
        busOnStop = false;
        stopCheck = true;
        PlayerPrefs.GetString("BusStop", "Pick");
    }
    void Update()
    {
    }


    void OnTriggerEnter(Collider col)
    {
    }
    void OnTriggerExit(Collider col)
    {
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "BusStop_Pick")
        { 
            // busOnStop is set back to false only in Start, so once the pickup is reached,
            // passengers see the bus as stopped for the rest of the level.
            busOnStop = true;
            PlayerPrefs.SetString("BusStop", "Park");
            if (camCheck)
            {
                // Timeline from first contact: at 1.5 s the bus is parked and frozen, at 10 s it
                // earns 50 coins, at 12 s the door closes, and at 15 s the bus is released and the
                // drop stop is enabled.
                Invoke("busStopFuncOn", 1.5f);
                Invoke("CoinsCollection_Pick",10f);
                Invoke("DoorClose", 12f);
                Invoke("busStopFuncOff", 15f);
                camCheck = false;
            }
        }
        if (col.gameObject.tag == "BusStop_Drop")
        {
            // These two kinematic calls sit outside the check guard, so a new pair is queued on
            // every stay step, 0.8 s and 12 s later.
            Invoke("IsKinematicActive", 0.8f);
            if (!check) {
                // Drop timeline: at 1 s the bus parks at the stop with the finished camera, at 2.5
                // s the door opens, at 6 s passengers appear, at 10 s the door closes and 80 coins
                // are paid, and at 12 s the level completes.
                Invoke("DropFunc", 1f);
                Invoke("DoorOpen", 2.5f);
                Invoke("passengerOn", 6f);
                Invoke("DoorClose", 10f);
                Invoke("CoinsCollection_Drop", 10f);
                Invoke("levelComplete", 12f);
                check = true;
            }
            Invoke("IsKinematicDeActive", 12f);
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Traffic")
        {
            IsKinematicActive();
            GetComponent<RCC_CarControllerV3>().enabled = false;
            rccMainCamera.SetActive(false);
            finishedCamera.SetActive(true);
            // The end screen comes 6 s later, after GameOver disables the controller again and
            // freezes the bus.
            Invoke("GameOver", 6f);
        }
        if (col.gameObject.tag == "VehicleTraffic")
        {
            // For VehicleTraffic the other car's body is frozen, not the bus's; controls and
            // cameras are switched the same way as for Traffic.
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<RCC_CarControllerV3>().enabled = false;
            rccMainCamera.SetActive(false);
            finishedCamera.SetActive(true);
            Invoke("GameOver", 6f);
        }
    }

    void DropFunc()
    {
        rccMainCamera.SetActive(false);
        finishedCamera.SetActive(true);
        // Snapping to the stop's transform lines the bus up with the stop wherever it halted
        // inside the trigger.
        transform.position = GameObject.FindGameObjectWithTag("BusStop_Drop").transform.position;
        transform.rotation = GameObject.FindGameObjectWithTag("BusStop_Drop").transform.rotation;

    }

    void busStopFuncOn()
    {

        // Kinematic stops physics from moving the bus while it is placed at the stop, until
        // busStopFuncOff releases it.
        GetComponent<Rigidbody>().isKinematic = true;
        rccMainCamera.SetActive(false);
        stopCamera.SetActive(true);
        transform.position = GameObject.FindGameObjectWithTag("BusStop_Pick").transform.position;
        transform.rotation = GameObject.FindGameObjectWithTag("BusStop_Pick").transform.rotation;
    }

    void passengerOn()
    {
        // Level comes from PlayerPrefs with default 0, so an unset key or a level above 12 shows
        // nobody; level 9, for instance, shows children 1, 2 and 3, and passengerOut needs at
        // least four children.
        if(PlayerPrefs.GetInt("Level")==1)
        {
            passengerOut.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("Level")==2)
        {
            passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }

        else if(PlayerPrefs.GetInt("Level")==3)
        {
            passengerOut.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }

        else if(PlayerPrefs.GetInt("Level")==4)
        {
            passengerOut.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }

        else if(PlayerPrefs.GetInt("Level")==5 || PlayerPrefs.GetInt("Level")==8)
        {
            passengerOut.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }

        else if(PlayerPrefs.GetInt("Level")==6 || PlayerPrefs.GetInt("Level")==9 || PlayerPrefs.GetInt("Level")==11)
        {
            passengerOut.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }

        else if(PlayerPrefs.GetInt("Level")==7 || PlayerPrefs.GetInt("Level")==10 || PlayerPrefs.GetInt("Level")==12)
        {
            passengerOut.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    void busStopFuncOff()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        transform.GetChild(1).gameObject.SetActive(false);
        rccMainCamera.SetActive(true);
        // Disabling the pickup collider ends OnTriggerStay there, and the drop stop's first two
        // children are switched on for the next leg.
        GameObject.FindGameObjectWithTag("BusStop_Pick").GetComponent<BoxCollider>().enabled = false;
        GameObject.FindGameObjectWithTag("BusStop_Drop").gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("BusStop_Drop").gameObject.transform.GetChild(1).gameObject.SetActive(true);
    }

    void passengerOff()
    {
        passengerOut.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        passengerOut.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        passengerOut.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        passengerOut.gameObject.transform.GetChild(3).gameObject.SetActive(false);
    }

    void TimeScale()
    {
        Time.timeScale = 0;
    }

    void forTimeOverFunc()
    {
        rccMainCamera.SetActive(false);
        finishedCamera.SetActive(true);
        GameOverAndCompleteHandler.Instance.GameOverFunc();
    }
    public void GameOver()
    {
        IsKinematicActive();
        GetComponent<RCC_CarControllerV3>().enabled = false;
        rccMainCamera.SetActive(false);
        finishedCamera.SetActive(true);
        GameOverAndCompleteHandler.Instance.GameOverFunc();
    }
    public void TimeOver()
    {
        // Timer2 calls this once; the bus stops at once, and the game-over screen follows 0.5 s
        // later through forTimeOverFunc.
        IsKinematicActive();
        GetComponent<RCC_CarControllerV3>().enabled = false;
        Invoke("forTimeOverFunc", 0.5f);
    }
    void levelComplete()
    {
        GameOverAndCompleteHandler.Instance.LevelCompleteFunc();
        LevelComplete.Instance.LevelCompleteFunc();
    }

    void IsKinematicActive()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }
    void IsKinematicDeActive()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }

    public void DoorOpen()
    {
        
        anim.Play("DoorOpen");
    }

    public void DoorClose()
    {
        
        anim.Play("DoorClose");
    }

    public void CamFunc()
    {
        anim.Play("Cam");
    }
 
    
    void CoinsCollection_Pick()
    {
        // Reads the saved total with default 0, adds 50, and shows the stored value; the drop
        // reward adds 80 the same way.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 50);
        coins_Text.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }
    void CoinsCollection_Drop()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 80);
        coins_Text.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }
    
}
