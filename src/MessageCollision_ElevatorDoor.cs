/*
 * A trigger on a child of an ElevatorDoor-tagged object. While the player stays inside, it marks
 * ActionDetector in position and points it at that object. It also gives the player object to
 * whichever of Elevator_Control_Plus and Elevator_Control the object carries.
 */
using UnityEngine;

public class MessageCollision_ElevatorDoor : MonoBehaviour
{
    public bool isColliding;
    public GameObject Object;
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
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
			ActionDetector.instance.elevatorDoorRef = Object;
			// Both checks run, so an object carrying both components gets the player in each.
			if(Object.GetComponent<Elevator_Control_Plus>())
			{
				Object.GetComponent<Elevator_Control_Plus>().PlayerRef = myTrigger.transform.gameObject;
			}
			if(Object.GetComponent<Elevator_Control>())
			{
				Object.GetComponent<Elevator_Control>().PlayerRef = myTrigger.transform.gameObject;
			}
        }
        else
        {
            isColliding = false;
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
        // The ancestor nearest the root tagged ElevatorDoor is the one kept.
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            if (tr.parent.CompareTag(elevatorDoorTag))
            {
                Object = tr.parent.gameObject;
                
            }
        }
    }
}
