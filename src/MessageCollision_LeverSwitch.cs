/*
 * Trigger zone for a lever. While the player stays inside, it flags ActionDetector as in position
 * and hands it PrisonDoors_Ref as the lever target; leaving the trigger clears the flag.
 */
using UnityEngine;

public class MessageCollision_LeverSwitch : MonoBehaviour
{
    private string playerTag = "Player";
    public bool isColliding;

    public GameObject PrisonDoors_Ref;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.leverSwitchRef = PrisonDoors_Ref;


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
            // Only the flag is cleared here; this component never clears leverSwitchRef, so it
            // keeps the last door until something replaces it.
            ActionDetector.instance.isInPosition = false;

        }

        else
        {
            return;
        }
    }
}
