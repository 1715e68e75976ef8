using UnityEngine;

/// <summary>
/// Marks the player in position while any collider is inside, with no tag check.
/// </summary>
public class StaircaseDestinationControl : MonoBehaviour
{
    public bool isColliding;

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
        isColliding = true;
        ActionDetector.instance.isInPosition = true;

    }

    void OnTriggerExit(Collider myTrigger)
    {
        isColliding = false;
        // Any collider leaving clears the position flag, even if the player remains.
        ActionDetector.instance.isInPosition = false;


    }
}
