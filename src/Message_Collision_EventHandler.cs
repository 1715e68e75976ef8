/*
 * Marks a trigger zone for ActionDetector. While the player is inside, the detector is told that
 * the player is in position and which parentObject an action should target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message_Collision_EventHandler : MonoBehaviour
{
    public bool isColliding;
    public GameObject parentObject;
    string playerTag = "Player";

    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// Runs every physics step while a collider is inside. Other colliders only clear isColliding
    /// and leave the detector untouched.
    /// </summary>
    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.eventSwitchRef = parentObject;
        }
        else
        {
            isColliding = false;
        }
    }
    /// <summary>
    /// eventSwitchRef is not cleared, so it keeps pointing at this zone's parentObject after the
    /// player leaves.
    /// </summary>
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

        


}
