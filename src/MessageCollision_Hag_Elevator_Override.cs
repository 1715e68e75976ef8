/*
 * A trigger inside the hag's lift that tells Hags_Elevator_Control who is riding. A Hag collider
 * sets passengerPresent and the player sets elfPassengerPresent, which MoveLift reads to parent
 * each one to the cage. Leaving clears the matching flag, and colliders with other tags are
 * ignored.
 */
using UnityEngine;

public class MessageCollision_Hag_Elevator_Override : MonoBehaviour
{
    public bool isColliding;
    public GameObject ElevatorObject;

    string playerTag = "Player";
    string hagTag = "Hag";
    string elevatorDoorTag = "ElevatorDoor";

    void Start()
    {
        FindParentWithTag(gameObject, elevatorDoorTag);
    }

    void Update()
    {

    }

    void OnTriggerStay(Collider Col)
    {
        if (Col.CompareTag(hagTag))
        {

            ElevatorObject.GetComponent<Hags_Elevator_Control>().passengerPresent = true;
            isColliding = true;
        }
        if (Col.CompareTag(playerTag))
        {
          
            ElevatorObject.GetComponent<Hags_Elevator_Control>().elfPassengerPresent = true;
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            // The player inside also puts ActionDetector in position and points it at the lift.
            ActionDetector.instance.elevatorDoorRef = ElevatorObject;
        }
    }
    void OnTriggerExit(Collider Col)
    {
        if (Col.CompareTag(hagTag))
        {

            ElevatorObject.GetComponent<Hags_Elevator_Control>().passengerPresent = false;
            isColliding = false;
        }
        // The player's exit also takes him out of position, so the lift is worked only from inside.
        if (Col.CompareTag(playerTag))
        {
          
            ElevatorObject.GetComponent<Hags_Elevator_Control>().elfPassengerPresent = false;
            isColliding = false;
            ActionDetector.instance.isInPosition = false;
        }
    }

    void FindParentWithTag(GameObject parentObject, string tag)
    {
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            // Keeps the ElevatorDoor-tagged ancestor nearest the root, which must carry
            // Hags_Elevator_Control.
            if (tr.parent.CompareTag(elevatorDoorTag))
            {
                ElevatorObject = tr.parent.gameObject;
                
            }
        }
    }
}
