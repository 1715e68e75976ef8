/*
 * A trigger for a switch outside an Elevator_Control_Plus lift. While the player stays inside,
 * they are not counted as a passenger, ActionDetector is pointed at the lift, and the lift is
 * given the player object. The lift is the topmost ElevatorDoor-tagged ancestor found at Start.
 */
using UnityEngine;
public class MessageCollision_ElevatorSwitchExternal : MonoBehaviour
{
    public bool isColliding;
    public GameObject ElevatorObject;
    string playerTag = "Player";
    string elevatorDoorTag = "ElevatorDoor";
    void Start()
    {
        FindParentWithTag(gameObject, elevatorDoorTag);
    }


    void Update()
    {

    }

    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {


            // A player at the outside switch is not in the car, so both branches clear
            // passengerPresent.
            ElevatorObject.GetComponent<Elevator_Control_Plus>().passengerPresent = false;


            isColliding = true;
            ActionDetector.instance.isInPosition = true;
			ActionDetector.instance.elevatorDoorRef = ElevatorObject;
			
			ElevatorObject.GetComponent<Elevator_Control_Plus>().PlayerRef = myTrigger.transform.gameObject;
        }
        else
        {
            isColliding = false;
            ElevatorObject.GetComponent<Elevator_Control_Plus>().passengerPresent = false;
        }
    }
    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            // Leaving clears only the position flags; passengerPresent is left as it was set.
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
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            if (tr.parent.CompareTag(elevatorDoorTag))
            {
                ElevatorObject = tr.parent.gameObject;
                
            }
        }
    }
}
