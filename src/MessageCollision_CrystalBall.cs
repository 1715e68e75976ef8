/*
 * Reports to ActionDetector that the player is at a crystal ball and which one, using a trigger on
 * a child of that ball; the ball itself is found at Start.
 */
using UnityEngine;

public class MessageCollision_CrystalBall : MonoBehaviour
{
    public bool isColliding;
    public GameObject CrystalBall;
    string playerTag = "Player";
    string crystalBallTag = "Crystalball";

    void Start ()
    {
        FindParentWithTag(gameObject, crystalBallTag);
    }
	
	
	void Update ()
    {

    }

    /// <summary>
    /// isColliding follows whichever collider was reported last, because non-player colliders clear
    /// it.
    /// </summary>
    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.crystalBallRef = CrystalBall;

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
        // Every ancestor tagged Crystalball overwrites the field, so the one nearest the root is
        // kept; with none, the inspector value stays.
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            if (tr.parent.CompareTag(crystalBallTag))
            {
                CrystalBall = tr.parent.gameObject;
                
            }
        }
    }
}
