/*
 * A passenger trigger for an Elevator_Control lift, which is the topmost ElevatorDoor-tagged
 * ancestor found at Start. The player sets passengerPresent, hands over the player object and puts
 * ActionDetector in position. An Enemy also counts as a passenger, and any other collider clears
 * the flag.
 */
using UnityEngine;

public class MessageCollision_Elevator_Override : MonoBehaviour
{
    public bool isColliding;
    public GameObject ElevatorObject;
    string playerTag = "Player";
    string enemyTag = "Enemy";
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
          
            ElevatorObject.GetComponent<Elevator_Control>().passengerPresent = true;


            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.elevatorDoorRef = ElevatorObject;


            ElevatorObject.GetComponent<Elevator_Control>().PlayerRef = myTrigger.transform.gameObject;
        }
        else
        {
            // An Enemy collider first lands here and clears the flag, then the check below sets it
            // true again within the same call.
            isColliding = false;
            ElevatorObject.GetComponent<Elevator_Control>().passengerPresent = false;
        }


        if (myTrigger.CompareTag(enemyTag))
        {
           
            ElevatorObject.GetComponent<Elevator_Control>().passengerPresent = true;
            isColliding = true;
        }
    }
    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            // Exit clears only the player's position flags; passengerPresent is left for the next
            // stay to decide.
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
