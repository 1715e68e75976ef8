using UnityEngine;

/// <summary>
/// The potion's child "PressurePad", the tile in front of the potion: isColliding is true while the
/// player stands there, for PotionControl and PotionManaControl.
/// </summary>
public class MessageCollisionHealthPotion : MonoBehaviour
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
