/*
 * A door trigger for the hag's lift. While the player stays inside, ActionDetector is put in
 * position and pointed at the lift. The lift's Hags_Elevator_Control is given the player object,
 * which it later parents to the cage.
 */
using UnityEngine;

public class MessageCollision_Hags_ElevatorDoor : MonoBehaviour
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
            Object.GetComponent<Hags_Elevator_Control>().PlayerRef = myTrigger.transform.gameObject;
        }
        else
        {
            // Any other collider inside clears isColliding, even with the player still inside.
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
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            // A match nearer the root overwrites earlier ones.
            if (tr.parent.CompareTag(elevatorDoorTag))
            {
                Object = tr.parent.gameObject;

            }
        }
    }
}
