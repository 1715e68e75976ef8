using UnityEngine;

/// <summary>
/// Pressure pad in front of a door (DoorControl finds "PressurePadOuter" and "PressurePadInner" by
/// name). isColliding is true while the player stands on the pad.
/// </summary>
public class MessageCollision : MonoBehaviour
{
    public bool isColliding;
    string playerTag = "Player";

    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
        }
    }

    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = false;
        }
    }
}
