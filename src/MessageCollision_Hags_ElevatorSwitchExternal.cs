/*
 * Trigger zone for an elevator switch. While a Player-tagged collider stays inside, it marks the
 * player as in position on ActionDetector, passes ActionDetector the elevator door object, and
 * gives that door's Hags_Elevator_Control a reference to the player. Start finds the door by
 * walking up the hierarchy, and leaving the trigger clears the in-position flag.
 */
using UnityEngine;

public class MessageCollision_Hags_ElevatorSwitchExternal : MonoBehaviour
{
    private string playerTag = "Player";
    private string elevatorDoorTag = "ElevatorDoor";
    public bool isColliding;

    public GameObject ElevatorObject;
    // Start is called before the first frame update
    void Start()
    {
       FindParentWithTag(gameObject, "ElevatorDoor");
    }

    // Update is called once per frame
    void Update()

    {
        
    }

    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            // passengerPresent is cleared on every stay callback, whether or not the collider is
            // the player.
            ElevatorObject.GetComponent<Hags_Elevator_Control>().passengerPresent = false;
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.elevatorDoorRef = ElevatorObject;
            ElevatorObject.GetComponent<Hags_Elevator_Control>().PlayerRef = myTrigger.transform.gameObject;
        }

        else
        {
            isColliding = false;
            ElevatorObject.GetComponent<Hags_Elevator_Control>().passengerPresent = false;
        }
    }

    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = false;
            ActionDetector.instance.isInPosition = false;


        }

        else
        {
            return;
        }
    }


    void FindParentWithTag(GameObject parentObject, string tag)
    {
        Transform t = parentObject.transform;
        // Every ancestor is checked and later matches overwrite earlier ones, so the topmost
        // ElevatorDoor-tagged ancestor wins; with none, ElevatorObject keeps its Inspector value.
        while (t.parent != null)
        {
            if (t.parent.CompareTag(elevatorDoorTag))
            {
                ElevatorObject = t.parent.gameObject;
            }
            t = t.parent.transform;
        }
    }
}
