/*
 * Moves one passenger at a bus stop while the bus tagged Vehicle is slower than 2 and
 * VehicleScript reports it stopped: a boarding passenger (In) walks toward the bus, and an
 * alighting one walks straight ahead. Boarding ends when this object's trigger touches the bus,
 * which plays the ascending clip and then replaces the passenger with seated characters inside the
 * bus.
 */
using UnityEngine;

public class TPassengers : MonoBehaviour {

    private Animator anim;
    public bool In;
    private int count;
    /// <summary>
    /// Each passenger's Start overwrites this, so it holds whichever passenger started last.
    /// </summary>
    public static TPassengers Instance;
    private bool once;
    public float speed = 1.5f;
    private bool PassengerActive;
    private bool check;

    RCC_CarControllerV3 rcc;

    void Start () {
        Instance = this;
        anim = GetComponent<Animator>();
        check = false;
        once = true;
    }

    void Update () {
        // After boarding, once is false and neither branch runs, because the else-if needs In to
        // be false.
        if (In && once) {
            if(GameObject.FindGameObjectWithTag("Vehicle").GetComponent<RCC_CarControllerV3>().speed < 2 && VehicleScript.Instance.busOnStop){
                WalkIn();
                if(!check){
                    // check makes this run once, 3 s after the first frame in which the bus is
                    // slow and stopped.
                    Invoke("DoorOpenFunc",3f);
                    check = true;
                }
            }
            else{
                anim.Play("Idle");
            }

        }
        else if(!In && GameObject.FindGameObjectWithTag("Vehicle").GetComponent<RCC_CarControllerV3>().speed < 2 && VehicleScript.Instance.busOnStop){
            WalkOut();
        }
    }
    void DoorOpenFunc()
    {
        VehicleScript.Instance.DoorOpen();
    }
    void WalkIn(){
        anim.Play ("Walk");
        // Translate moves along the local forward axis, which the previous frame's LookAt pointed
        // at the bus's first child.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        transform.LookAt(GameObject.FindGameObjectWithTag("Vehicle").gameObject.transform.GetChild(0).transform.position);
    }
    void WalkOut(){
        anim.Play ("Walk");
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
    
    void OnTriggerEnter(Collider col){
        if (col.gameObject.tag == "Vehicle" && In == true) {
            once = false;
            anim.Play("Ascending");
            Invoke("DestroyPassenger", 1.30f);
        }
    }
    public void DestroyPassenger()
    {
        VehicleScript.Instance.characters.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        VehicleScript.Instance.characters.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        Destroy(gameObject);
    }
    void DoorCloseFunc()
    {
        VehicleScript.Instance.DoorClose();
    }
}
