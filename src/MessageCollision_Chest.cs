/*
 * A trigger on a child of a chest tells ActionDetector when the player is standing at the chest
 * and which chest it is; Start finds the chest among the object's ancestors.
 */
using UnityEngine;

public class MessageCollision_Chest : MonoBehaviour
{
    public bool isColliding;
    public GameObject Chest;
    string chestTag = "Chest";
    string playerTag = "Player";


    void Start ()
    {
        FindParentWithTag(gameObject, chestTag);
    }
	
	
	void Update ()
    {

    }

    /// <summary>
    /// This is called for each overlapping collider every physics step, so any non-player collider
    /// inside sets isColliding false, even while the player is also inside.
    /// </summary>
    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
            ActionDetector.instance.isInPosition = true;
            ActionDetector.instance.castleChestRef = Chest;
                  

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
        // The walk goes to the root and overwrites on each match, so the topmost ancestor tagged
        // Chest wins. If there is no match, Chest keeps its inspector value.
        for (Transform tr = parentObject.transform; tr.parent != null; tr = tr.parent.transform)
        {
            if (tr.parent.CompareTag(chestTag))
            {
                Chest = tr.parent.gameObject;
               
            }
        }
    }
}
