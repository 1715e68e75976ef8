using UnityEngine;

public class Zone_MessageCollision : MonoBehaviour
{
    public bool isDetectingPlayer = false;
    string playerTag = "Player";

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Set on every physics step by whichever collider stays, so any non-player collider inside
    /// turns it false even while the player is there.
    /// </summary>
    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            isDetectingPlayer = true;
        }
        else
            isDetectingPlayer = false;
    }

    void OnTriggerExit(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
            isDetectingPlayer = false;
    }
}
