/*
 * Moves a birdcage lift between a ground floor and a first floor. Awake finds the door and lift
 * children by name, and Start works out both floor positions in world space. Each frame, Update
 * checks which floor the lift is on. If the lift is idle with the door closed and a passenger
 * aboard, it starts MoveLift toward the other floor, which GetDestination picks. The player rides
 * along by being parented to the lift during the move, and RoundPos snaps the height afterwards.
 */
using UnityEngine;
using System.Collections;

public class Elevator_Control : MonoBehaviour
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
    public bool isAtGroundFloor=false;
    public bool isAtFirstFloor=false;
    public bool doorOpen=false;
    GameObject birdcage_Door_AnimateRef;
    GameObject switch_AnimateRef;
    public Animator elevatorDoor_Animator_ControllerRef;
    public GameObject PlayerRef;
    public GameObject ElevatorRef;

    void Awake()
    {
        // Two passes over the same children, one finding the door object and the other the moving
        // lift; if a name occurs more than once, the last match wins.
        Transform[] allChildren = GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == "Birdcage_Elevator")
            {
                birdcage_Door_AnimateRef = child.gameObject;
            }
        }
        Transform[] otherChildren = GetComponentsInChildren<Transform>();
        foreach (Transform child in otherChildren)
        {
            if (child.gameObject.name == "PR_Birdcage_Elevator")
            {
                ElevatorRef = child.gameObject;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        PlayerRef = GameObject.FindWithTag("Player");
        elevatorDoor_Animator_ControllerRef = birdcage_Door_AnimateRef.GetComponent<Animator>();
        // The first floor world position is the local liftDestination offset taken into world
        // space, as MoveToFirstFloor's target is.
        firstFloorPos = transform.TransformPoint(liftDestination);
        // The ground floor is this object's own position, so the lift child counts as at ground
        // only when it sits at this pivot.
        groundfloorPos = transform.position;
        startingPos = transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        CheckPosition();
        // On arrival at the first floor CheckPosition sets doorOpen, which keeps this from firing
        // there; at ground with a passenger it starts a trip.
        if (!liftIsMoving && !doorOpen && passengerPresent)
        {
            MoveToFirstFloor();
        }
        if (liftIsMoving)
        { birdcage_Door_AnimateRef.GetComponent<Collider>().enabled = true; }
    }

    void CheckPosition()
    {
        // Unity's Vector3 == compares within a tiny tolerance, so the lift must land almost
        // exactly on a floor position for either branch to run.
        if (ElevatorRef.transform.position == groundfloorPos)
        {
            isAtGroundFloor = true; isAtFirstFloor = false; liftIsMoving = false; birdcage_Door_AnimateRef.GetComponent<Collider>().enabled = false;
        }

        if (ElevatorRef.transform.position == firstFloorPos)
        {
            isAtFirstFloor = true; isAtGroundFloor = false; liftIsMoving = false; doorOpen = true; elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", true);
            birdcage_Door_AnimateRef.GetComponent<Collider>().enabled = false;
        }
    }

    public void MoveToFirstFloor()
    {
        doorOpen = false; elevatorDoor_Animator_ControllerRef.SetBool("DoorOpen", false);
        CheckPosition(); GetDestination();
        if (!liftIsMoving)
        {
            // targetDestination is local to this object, so it is converted to world space; with
            // this object at (10, 0, 5) and liftDestination (0, 4, 0), the lift heads to (10, 4,
            // 5).
            StartCoroutine(MoveLift(transform.TransformPoint(targetDestination), liftTime));
        }
    }

    public void GetDestination()
    {
        {
            // If the lift is at neither floor, targetDestination and startingPos keep their
            // previous values.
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

    public IEnumerator MoveLift(Vector3 endPosition, float seconds)
    {
        float elapsedTime = 0;
        // SmoothStep eases the 0-to-1 fraction so the lift speeds up and slows down. The loop ends
        // once elapsedTime reaches seconds, before the fraction is exactly 1.
        while (elapsedTime < seconds)
        {
            // Set on every frame of the move; only CheckPosition clears it, once a floor position
            // is matched.
            liftIsMoving = true;
            if (passengerPresent)
            {
                PlayerRef.transform.parent = ElevatorRef.transform;
            }
            ElevatorRef.transform.position = Vector3.Lerp(startingPos, endPosition, Mathf.SmoothStep(0, 1, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        PlayerRef.transform.parent = null;
        // Only y is rounded to a whole unit, which closes the gap left by the last lerp step so
        // the floor checks can match.
        RoundPos();
    }

    void RoundPos()
    {
        Vector3 newPos = ElevatorRef.transform.position;
        newPos.y = Mathf.Round(newPos.y);
        ElevatorRef.transform.position = newPos;
    }
}
