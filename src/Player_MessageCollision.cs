/*
 * Flags whether a Player-tagged collider is inside this trigger, setting the flag on entry and
 * clearing it on exit. HagsTower3_RoomManager reads isDetectingPlayer for each gallery.
 */
using UnityEngine;

public class Player_MessageCollision : MonoBehaviour

{
    public bool isDetectingPlayer = false;
    public GameObject myTriggerObject;
    string playerTag = "Player";

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.CompareTag(playerTag))
        {
            isDetectingPlayer = true;
            myTriggerObject = myTrigger.transform.gameObject;
        }
    }

    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.gameObject.CompareTag(playerTag))
        {
            isDetectingPlayer = false;
            // The reference is kept on exit, so it names the last player seen, not one still
            // inside.
            myTriggerObject = myTrigger.transform.gameObject;
        }
    }
}
