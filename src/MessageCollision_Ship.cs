/*
 * Trigger zone on a ship. While the player stays inside, it flags ActionDetector as in position,
 * points shipRef at the ship, and gives the ship's ShipControl the player object, which
 * activateShip later reparents. Start locates the ship as a Ship-tagged ancestor, and leaving
 * clears only the in-position flag.
 */
using UnityEngine;


public class MessageCollision_Ship : MonoBehaviour
{
    private string playerTag = "Player";
    private string shipTag = "Ship";
    public bool isColliding;

    public GameObject Ship;
    // Start is called before the first frame update
    void Start()
    {
        FindParentWithTag(gameObject, "Ship");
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
            ActionDetector.instance.shipRef = Ship;
            Ship.GetComponent<ShipControl>().playerRef = myTrigger.transform.gameObject;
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
        Transform t = parentObject.transform;
        // The walk runs all the way to the root, so with nested Ship-tagged ancestors the topmost
        // is kept; with none, Ship stays as set in the Inspector, and the stay handler needs it to
        // be non-null.
        while (t.parent != null)
        {
            if (t.parent.CompareTag(shipTag))
            {
                Ship = t.parent.gameObject;
            }
            t = t.parent.transform;
        }
    }
}
