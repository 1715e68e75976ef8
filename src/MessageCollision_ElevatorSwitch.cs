/*
 * An inside-switch trigger for an Elevator_Control_Plus lift. While the player is present, they
 * count as a passenger and ActionDetector is pointed at the lift, which Start finds as the topmost
 * ElevatorDoor-tagged ancestor.
 */
using UnityEngine;

public class MessageCollision_ElevatorSwitch : MonoBehaviour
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


            // ElevatorObject must carry Elevator_Control_Plus for this to run.
            ElevatorObject.GetComponent<Elevator_Control_Plus>().passengerPresent = true;


            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.elevatorDoorRef = ElevatorObject;

        }
        else
        {
            isColliding = false;
            // Any other collider inside clears passengerPresent, and leaving the trigger does not,
            // so the flag follows the last collider reported.
            ElevatorObject.GetComponent<Elevator_Control_Plus>().passengerPresent = false;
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
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            if (tr.parent.CompareTag(elevatorDoorTag))
            {
                ElevatorObject = tr.parent.gameObject;
               
            }
        }
    }
}
