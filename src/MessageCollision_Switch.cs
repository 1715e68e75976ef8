/*
 * Trigger zone for a dungeon switch. While the player stays inside, it sets ActionDetector in
 * position and hands it the portcullis object as dungeonSwitchRef. On exit it clears both the
 * in-position and switch-detecting flags, and Start resolves Object by searching the ancestors.
 */
using UnityEngine;


public class MessageCollision_Switch : MonoBehaviour
{
    private string playerTag = "Player";
    private string portcullisTag = "Portcullis";
     public bool isColliding;

    public GameObject Object;
    // Start is called before the first frame update
    void Start()
    {
        FindParentWithTag(gameObject, "Door");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider myTrigger)
    {
        if(myTrigger.CompareTag(playerTag))
        {
            isColliding = true;
            ActionDetector.instance.isInPosition = true;

            ActionDetector.instance.dungeonSwitchRef = Object;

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
            ActionDetector.instance.isDetectingASwitch = false;

        }

        else
        {
            return;
        }
    }

    void FindParentWithTag(GameObject parentObject, string tag)
    {
        Transform t = parentObject.transform;
        // Ancestors are matched against portcullisTag, and the loop runs to the root, so the
        // topmost Portcullis-tagged ancestor ends up in Object; with none, the Inspector value
        // stays.
        while(t.parent != null)
        {
            if (t.parent.CompareTag(portcullisTag))
            {
                Object = t.parent.gameObject;
            }
            t = t.parent.transform;
        }
    }
}
