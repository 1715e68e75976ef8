/*
 * Moves a bird cage between a ground floor and a first floor and runs the hag encounter tied to
 * it. Awake finds child objects by name, Start fixes the floor positions in world space, and
 * Update reads the cage position through CheckPosition every frame to set the floor flags and
 * react to them. OpenElevatorSwitch and MoveToFirstFloor pick the other floor with GetDestination
 * and start MoveLift. MoveLift eases the cage there, carries passengers by parenting them to it,
 * and rounds its height at the end. Opening the door at the first floor while the hag is alive
 * lets her loose.
 */
using UnityEngine;
using System.Collections;

public class Hags_Elevator_Control : MonoBehaviour
{

    public static Hags_Elevator_Control instance;

    public bool passengerPresent = false;
    public bool elfPassengerPresent;
    
    public Vector3 groundfloorPos;
    public Vector3 firstFloorPos;
    /// <summary>
    /// liftDestination and liftOrigin are offsets local to this object; they become world positions
    /// through TransformPoint.
    /// </summary>
    public Vector3 liftDestination;
    public Vector3 liftOrigin;

    public float liftTime;

    public Vector3 startingPos;
    public Vector3 targetDestination;

    /// <summary>
    /// MoveLift sets this true on each frame, and only CheckPosition clears it, when the cage sits
    /// on a floor. A cage stopped between floors keeps it true, and no new MoveLift is started.
    /// </summary>
    public bool liftIsMoving = false;

    public bool isAtGroundFloor = false;
    public bool isAtFirstFloor = false;

    bool doorOpenedByPlayerWhileHagIsReady = false;
    public bool doorOpen = false;
    bool fearsoundPlayed = false;

    GameObject birdcage_Door;
    GameObject birdCage_Switch;
    public GameObject external_Switch_Handle;
    public GameObject external_Switch_Cylinder;
    public GameObject pressurePadRef;

    GameObject switch_AnimateRef;
    Animator switch_Animator_ControllerRef;

    public GameObject external_Elevator_SwitchRef;
    public Animator elevatorDoor_Animator_ControllerRef;

    public GameObject HagRef;
    public GameObject PlayerRef;
    public GameObject GameManager;
    public GameObject ElevatorRef;
    public GameObject ElevatorDoorRef;
   
    public AudioClip chimesClip;
    public AudioClip liftMusicClip;
    public AudioClip fearMusicClip;
    AudioSource elevatorHumAudioSource;
    AudioSource elevatorDoorAudioSource;
    


    public bool hagIsOntheLoose;
    /// <summary>
    /// This stays true until the cage reaches the first floor with the hag alive, and the
    /// ground-floor branch of Update sets it back. The pad and tag setup therefore runs once per
    /// arrival.
    /// </summary>
    bool doorPreventedFromOpening = true;
    bool isSwitchPulled = false;
    bool isElevatorHumStopped = true;

    public AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

	void Awake ()
    {
        instance = this;

        Transform[] children = GetComponentsInChildren<Transform>();
        // Names are matched exactly. If a name appears twice, the later child is kept, and a name
        // that is not found leaves the field as set in the inspector.
        foreach ( Transform child in children)
        {
            if(child.gameObject.name == "PR_Hags_BirdCage")
            {
                ElevatorRef = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Elevator_Hags")
            {
                ElevatorDoorRef = child.gameObject;
            }
            if (child.gameObject.name == "Hags_Birdcage_Switch_Ext")
            {
                external_Elevator_SwitchRef = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Switch")
            {
                birdCage_Switch = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Switch_Cylinder")
            {
                external_Switch_Cylinder = child.gameObject;
            }
            if (child.gameObject.name == "Birdcage_Switch_Handle")
            {
                external_Switch_Handle = child.gameObject;
            }

            if (child.gameObject.name == "PressurePad")
            {
                pressurePadRef = child.gameObject;
            }
        }

        elevatorHumAudioSource = ElevatorRef.GetComponent<AudioSource>();
        elevatorDoorAudioSource = ElevatorDoorRef.GetComponent<AudioSource>();

        pressurePadRef.GetComponent<BoxCollider>().enabled = false;
    }

    void Start()
    {
        HagRef.transform.parent = ElevatorRef.transform;

        GameManager = GameObject.FindWithTag("GameManager");
 
        elevatorDoor_Animator_ControllerRef = ElevatorDoorRef.GetComponent<Animator>();

        // These are world positions. For example, position (0,0,0) with liftDestination (0,10,0)
        // gives firstFloorPos (0,10,0). It is TransformPoint of the offset, as MoveLift's target
        // is. The cage is only recognised at a floor if its end position equals these values.
        firstFloorPos = transform.TransformPoint(liftDestination);
        // The ground floor is this object's own position, so the cage child must start at that
        // world position. liftOrigin must also map back to it, for instance (0,0,0), for the
        // return trip to be recognised.
        groundfloorPos = transform.position;
        startingPos = transform.position;

        switch_Animator_ControllerRef = birdCage_Switch.GetComponent<Animator>();

        gameObject.AddComponent<AudioSource>();
        source.clip = chimesClip;
        source.playOnAwake = false;

    }

    void Update()
    {

        CheckPosition();

        if (isAtGroundFloor && !HagsTower3_RoomManager.instance.hagIsKilled)
        {
            ElevatorRef.GetComponent<Collider>().enabled = true;
            ElevatorRef.GetComponent<Collider>().tag = "Wall";
            doorPreventedFromOpening = true;
            HagRef.GetComponent<Animator>().SetBool("Idle", true);
        }
        if(isAtGroundFloor && HagsTower3_RoomManager.instance.hagIsKilled)
        {
            ElevatorRef.GetComponent<Collider>().enabled = true;
            ElevatorRef.GetComponent<Collider>().tag = "Wall";
        }
        
        if (isAtFirstFloor && !HagsTower3_RoomManager.instance.hagIsKilled)
        {
            // Runs once per arrival: it enables the pressure pad that Awake switched off and
            // retags the cage as an elevator door.
            if(doorPreventedFromOpening)
            {
                doorPreventedFromOpening = false;
                pressurePadRef.GetComponent<BoxCollider>().enabled = true;
                ElevatorRef.GetComponent<Collider>().tag = "ElevatorDoor";
            }
           

         
            // OpenElevatorDoor sets this flag, and it stays set, so this block repeats every frame
            // at the first floor. Invoke schedules ReleaseTheHag again on each of those frames,
            // while fearsoundPlayed limits the sound to once.
            if (doorOpenedByPlayerWhileHagIsReady)
            {
                hagIsOntheLoose = true;
                HagRef.GetComponent<Animator>().SetBool("isFrightening", true);

                HagRef.transform.parent = null;

                Invoke("ReleaseTheHag", 3f);

                if (!fearsoundPlayed)
                {
                    fearsoundPlayed = true;
                    source.clip = fearMusicClip;
                    source.PlayOneShot(fearMusicClip);
                    HagsAudioManager.instance.Play("ManiacLaugh");
                }
            }
        }
        // After the hag is killed, the cage is tagged ElevatorDoor only while the player is not
        // inside, and later trips take six seconds.
        if(isAtFirstFloor && HagsTower3_RoomManager.instance.hagIsKilled)
        {
            if (!elfPassengerPresent)
            {
                ElevatorRef.GetComponent<Collider>().tag = "ElevatorDoor";
            }
            else
            {
                ElevatorRef.GetComponent<Collider>().tag = "Wall";
                
            }
            // Adjust the lift speed
            liftTime = 6f;
        }
       
        // isElevatorHumStopped flips to false after Play, so the hum starts once per trip.
        if (liftIsMoving && isElevatorHumStopped)
        {
            isElevatorHumStopped = false;
            elevatorHumAudioSource.Play();

            // With the player aboard, the lift music plays and the cage collider, which
            // OpenElevatorDoor turned off, is turned back on.
            if (elfPassengerPresent)
            {
                source.clip = liftMusicClip;
                source.Play();
                ElevatorRef.GetComponent<Collider>().enabled = true;
            }
        }

        if (!liftIsMoving && !isElevatorHumStopped)
        {
            isElevatorHumStopped = true;
            elevatorHumAudioSource.Pause();
        }

        if (hagIsOntheLoose)
        {
            birdCage_Switch.GetComponent<BoxCollider>().enabled = false;
        }
        if (!hagIsOntheLoose)
        {
            birdCage_Switch.GetComponent<BoxCollider>().enabled = true;
        }

        // OpenElevatorSwitch sets isSwitchPulled and this block consumes it, locking the player's
        // buttons for half a second per pull.
        if (isSwitchPulled)
        {
            isSwitchPulled = false;
            StartCoroutine(PauseGUIButtons(0.5f));
        }
    }

    /// <summary>
    /// Runs three seconds after the hag is let loose. It tells her state machine she has arrived
    /// and ends her idle pose.
    /// </summary>
    void ReleaseTheHag()
    {
        HagRef.GetComponent<StatePatternHag>().arrivedAtLiftDestination = true;
        HagRef.GetComponent<Animator>().SetBool("Idle", false);
    }

    void CloseDoor()
    {
        elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);
        doorOpen = false;
    }

    /// <summary>
    /// Compares the cage with the two floor positions using ==. Between floors neither branch runs,
    /// and the flags keep their previous values.
    /// </summary>
    void CheckPosition()
    {
        if (ElevatorRef.transform.position == groundfloorPos)
        {
            isAtGroundFloor = true;
            isAtFirstFloor = false;
            liftIsMoving = false;
        }
        if (ElevatorRef.transform.position == firstFloorPos)
        {
            isAtFirstFloor = true;
            isAtGroundFloor = false;
            liftIsMoving = false;
        }
    }


    /// <summary>
    /// Closes the door, plays the switch and door sounds and starts a trip to the other floor.
    /// CheckPosition runs first so that liftIsMoving is current, then GetDestination sets the start
    /// and target. For example, with this object at (0,0,0), liftDestination (0,10,0) and the cage
    /// on the ground floor, the cage goes to (0,10,0).
    /// </summary>
    public void OpenElevatorSwitch()
    {
        isSwitchPulled = true;
        doorOpen = false;
        elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);

        external_Elevator_SwitchRef.GetComponent<AudioSource>().Play();
        elevatorDoorAudioSource.Play();

        switch_Animator_ControllerRef.SetTrigger("OpenSwitch");
        external_Elevator_SwitchRef.GetComponent<Animator>().SetTrigger("OpenSwitch");


        CheckPosition();
        GetDestination();

        if (!liftIsMoving)
        {
            StartCoroutine(MoveLift(transform.TransformPoint(targetDestination), liftTime));
        }

        ActionDetector.instance.isActivated = false;
    }

    public void OpenElevatorDoor()
    {

        
      
            // The open door switches off the cage collider so the player can pass. Update turns it
            // back on at the ground floor, or when the lift moves with the player aboard.
            ElevatorDoorRef.GetComponent<AudioSource>().Play();
            elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", true);
            ActionDetector.instance.isActivated = false;
            doorOpen = true;
            ElevatorRef.GetComponent<BoxCollider>().enabled = false;

            // This latches true and is never cleared.
            if (!doorOpenedByPlayerWhileHagIsReady)
            {
                doorOpenedByPlayerWhileHagIsReady = true;
            }
    }




    /// <summary>
    /// Works like OpenElevatorSwitch, but without sounds or the button lock, and it also disables
    /// the external switch. The destination still comes from GetDestination, so from the first
    /// floor the cage goes back toward liftOrigin.
    /// </summary>
    public void MoveToFirstFloor()
    {
        external_Elevator_SwitchRef.GetComponent<BoxCollider>().enabled = false;
        ActionDetector.instance.isDetectingHagsElevatorSwitch = false;

        doorOpen = false;
        elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);
      
        CheckPosition();
        GetDestination();

        if (!liftIsMoving)
        {
            StartCoroutine(MoveLift(transform.TransformPoint(targetDestination), liftTime));
        }

  
    }

     /// <summary>
     /// Picks the opposite floor's offset and starts from the cage's current spot. Away from both
     /// floors, both fields keep their old values.
     /// </summary>
     public void GetDestination()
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

    public IEnumerator MoveLift(Vector3 endPosition, float seconds)
    {
        //This is the main function to get lift moving

        float elapsedTime = 0;

        // SmoothStep eases the move. With seconds = 6, at 1.5 s the fraction 0.25 becomes 0.15625,
        // and at 3 s it becomes 0.5. Passengers are reparented every frame, so anyone who steps in
        // mid-trip rides along.
        while (elapsedTime < seconds)
        {
            liftIsMoving = true;

            if (passengerPresent)
            {
                HagRef.transform.parent = ElevatorRef.transform;
            }
            if (elfPassengerPresent)
            {
                PlayerRef.transform.parent = ElevatorRef.transform;
            }

            ElevatorRef.transform.position = Vector3.Lerp(startingPos, endPosition, Mathf.SmoothStep(0, 1, elapsedTime / seconds));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The last loop frame stops short of t = 1, which leaves the cage just short of the
        // target. RoundPos snaps its height so CheckPosition can match a floor, and that needs
        // floors that differ only by a whole-number height.
        if (passengerPresent)
        {
            HagRef.transform.parent = null;
        }
        if (elfPassengerPresent)
        {
            PlayerRef.transform.SetParent(GameManager.transform);
        }
        RoundPos();
    }

    void RoundPos()
    {
        Vector3 pos = ElevatorRef.transform.position;
        // Round pos.y to the nearest whole number, ie 50.999999 will become 51
        pos.y = Mathf.Round(pos.y);
        ElevatorRef.transform.position = pos;
    }

  
    public IEnumerator PauseGUIButtons(float seconds)
    {

        CharController.instance.PressableButton = false;
        yield return new WaitForSeconds(seconds);
        CharController.instance.PressableButton = true;
    }

}
