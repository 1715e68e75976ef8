/*
 * Runs a birdcage lift between two floors with a switch, a door, sounds and a blocking collider.
 * Awake finds the door, the inner and outer switches and the lift by child name, plus the hum and
 * ping sources. OpenElevatorSwitch closes the door, animates both switches and starts MoveLift
 * toward the floor GetDestination picks. Update works as a small state machine on liftIsMoving and
 * doorOpen, setting the lift's collider, tag, door animation, hum and arrival ping each frame.
 * CheckPosition marks arrival by matching the lift's position against either floor.
 */
using UnityEngine;
using System.Collections;

public class Elevator_Control_Plus : MonoBehaviour
{
    public bool passengerPresent = false;
    public Vector3 groundfloorPos; // could be current pos
    public Vector3 firstFloorPos;
    // local to the lift
    public Vector3 liftDestination;
    // local to the lift
    public Vector3 liftOrigin;
    public float liftTime;
    // just the same as its pos --- that is its world pos.
    public Vector3 startingPos;
    // either of the above 2 - the one it is NOT positioned at (using getDestination)
    public Vector3 targetDestination;
    public bool liftIsMoving = false;
    public bool isAtGroundFloor = false;
    public bool isAtFirstFloor = false;
    public bool doorOpen = false;
    GameObject birdcage_Door;
    GameObject elevator_SwitchRef;
    public GameObject external_Elevator_SwitchRef;
    public Animator elevatorDoor_Animator_ControllerRef;
    Animator switch_Animator_ControllerRef;
    public GameObject PlayerRef;
    public GameObject ElevatorRef;
    public GameObject LiftBlockRef;
    public GameObject GameManager;
    private AudioSource elevatorHumAudioSource;    
    public AudioSource elevatorPingAudioSource;
    public AudioClip elevatorPingClip;    
    /// <summary>
    /// Set at the end of MoveLift and used up by the next Update, which plays the ping once.
    /// </summary>
    bool arrivalMoment=false;
    /// <summary>
    /// Makes the GUI pause start only once per trip; it is re-armed whenever the lift is not both
    /// moving and closed.
    /// </summary>
    bool DoOnce;
    bool isElevatorHumStopped = true;

    void Awake()
    {
        GameManager = GameObject.FindWithTag("GameManager");
        Transform[] allChildren = GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == "Birdcage_Elevator")
            {
                birdcage_Door = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Switch")
            {
                elevator_SwitchRef = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Switch_Ext")
            {
                external_Elevator_SwitchRef = child.gameObject;
            }
            if (child.gameObject.name == "PR_Birdcage_Elevator")
            {
                ElevatorRef = child.gameObject;
            }
        }
        elevatorHumAudioSource = ElevatorRef.GetComponent<AudioSource>();
        elevatorPingAudioSource = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        elevatorDoor_Animator_ControllerRef = birdcage_Door.GetComponent<Animator>();
        switch_Animator_ControllerRef = elevator_SwitchRef.GetComponent<Animator>();
        firstFloorPos = transform.TransformPoint(liftDestination);
        groundfloorPos = transform.position;
        startingPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        CheckPosition();

        if (liftIsMoving == true && doorOpen == false)
        {
            // Component.tag sets the tag on the lift's game object, so the moving lift is tagged
            // Wall.
            ElevatorRef.GetComponent<Collider>().enabled = true; ElevatorRef.GetComponent<Collider>().tag = "Wall"; 
            if (DoOnce == false)
            {
                DoOnce = true;
                // Blocks CharController buttons for half a second at the start of each trip.
                StartCoroutine(PauseGUIButtons(0.5f));
                
            }
        }
        else
        {
            DoOnce = false;
        }

        if (liftIsMoving == false && doorOpen == true)
        {
            ElevatorRef.GetComponent<Collider>().enabled = false;
        }

        // Idle with the door shut: with a passenger, the door opens automatically; without one,
        // the lift keeps its collider on and is tagged ElevatorDoor.
        if (liftIsMoving == false && doorOpen == false)
        {
            if (passengerPresent == true)
            {
                ElevatorRef.GetComponent<Collider>().enabled = false; doorOpen = true; elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", true);
            }
            if (passengerPresent == false)
            {
                ElevatorRef.GetComponent<Collider>().tag = "ElevatorDoor";
                ElevatorRef.GetComponent<Collider>().enabled = true;
            }
        }


        // A moving lift is never left with its door open: this branch shuts the door and makes the
        // collider a wall.
        if (liftIsMoving == true && doorOpen == true)
        {
            ElevatorRef.GetComponent<Collider>().enabled = true;  ElevatorRef.GetComponent<Collider>().tag = "Wall"; doorOpen = false; elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);
        }
        
        // isElevatorHumStopped acts as a "may start" flag: the hum starts once per trip and
        // is re-armed when CheckPosition sees a floor.
        if (liftIsMoving && isElevatorHumStopped)
        {
            isElevatorHumStopped = false;
            elevatorHumAudioSource.Play();
        }
        if (arrivalMoment==true)
        {
            arrivalMoment = false;
            elevatorPingAudioSource.PlayOneShot(elevatorPingClip);
        }
    }

    /// <summary>
    /// Reaching either floor stops the move, pauses the hum and re-arms it so the next trip starts
    /// it again.
    /// </summary>
    void CheckPosition()
    {
        if (ElevatorRef.transform.position == groundfloorPos)
        { isAtGroundFloor = true; isAtFirstFloor = false; liftIsMoving = false; isElevatorHumStopped = true; elevatorHumAudioSource.Pause(); }

        if (ElevatorRef.transform.position == firstFloorPos)
        { isAtFirstFloor = true; isAtGroundFloor = false; liftIsMoving = false; isElevatorHumStopped = true; elevatorHumAudioSource.Pause();
        }
    }

    public void OpenElevatorDoor()
    {        
        birdcage_Door.GetComponent<AudioSource>().Play();
        elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", true);
        ActionDetector.instance.isActivated = false;
        doorOpen = true;
        // Opening the door turns off the collider on the lift object itself.
        ElevatorRef.GetComponent<BoxCollider>().enabled = false;
    }
    public void OpenElevatorSwitch()
    {
        // Closing the door first keeps Update out of its moving-with-door-open branch once the
        // lift starts.
        doorOpen = false; elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);
        elevator_SwitchRef.GetComponent<AudioSource>().Play();
        if (passengerPresent)
        {
            birdcage_Door.GetComponent<AudioSource>().Play();
        }
        switch_Animator_ControllerRef.SetTrigger("OpenSwitch");
        external_Elevator_SwitchRef.GetComponent<Animator>().SetTrigger("OpenSwitch");
        // CheckPosition runs first so liftIsMoving is up to date for the guard below; a press
        // while the lift is moving only animates the switches.
        CheckPosition(); GetDestination();
        if (liftIsMoving == false)
        {
            // targetDestination is local to this object and is converted to world space before the
            // move.
            StartCoroutine(MoveLift(transform.TransformPoint(targetDestination), liftTime));
        }
        ActionDetector.instance.isActivated = false;
    }

    public void GetDestination()
    {
        {
            if (ElevatorRef.transform.position == groundfloorPos)
            {
                targetDestination = liftDestination;
                startingPos = ElevatorRef.transform.position;

            }
            if (ElevatorRef.transform.position == firstFloorPos)
            {
                targetDestination = liftOrigin;
                startingPos = ElevatorRef.transform.position;
            }
        }
    }
    public IEnumerator PauseGUIButtons(float seconds)
    {
        // PressableButton belongs to the CharController singleton, and it is set back to true
        // after the wait whatever happened meanwhile.
        CharController.instance.PressableButton = false;
        yield return new WaitForSeconds(seconds);
        CharController.instance.PressableButton = true;
    }
    public IEnumerator MoveLift(Vector3 endPosition, float seconds)
    {
        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {           
            liftIsMoving = true;

            // Without a passenger, LiftBlockRef's collider is on for the whole trip and switched
            // off again on arrival.
            if (passengerPresent)
            {
                PlayerRef.transform.parent = ElevatorRef.transform;
            }
            else
            {
                LiftBlockRef.GetComponent<Collider>().enabled = true;
            }

            ElevatorRef.transform.position = Vector3.Lerp(startingPos, endPosition, Mathf.SmoothStep(0, 1, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();

      
        }

        
        // The player is placed under the GameManager object at the end of every trip, whether or
        // not it rode along.
        PlayerRef.transform.SetParent(GameManager.transform);
        arrivalMoment = true;
        LiftBlockRef.GetComponent<Collider>().enabled = false;
        // Snaps y to a whole unit so CheckPosition can match a floor on the next Update.
        RoundPos();
        if (passengerPresent)
        {
            birdcage_Door.GetComponent<AudioSource>().Play();
        }
    }

    void RoundPos()
    {
        Vector3 newPos = ElevatorRef.transform.position;
        newPos.y = Mathf.Round(newPos.y);
        ElevatorRef.transform.position = newPos;
           }
    public void CloseElevatorDoor()
    {
        birdcage_Door.GetComponent<AudioSource>().Play();
        // This method uses the CloseDoor trigger, while the rest of the class drives the same
        // animator through the DoorOpen bool.
        elevatorDoor_Animator_ControllerRef.SetTrigger("CloseDoor");
        ActionDetector.instance.isActivated = false;
        doorOpen = false;
        GetComponent<BoxCollider>().enabled = true;
    }
}
