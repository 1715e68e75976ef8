/*
 * When the player presses action while colliding is true, this disables the stair's collider,
 * consumes the press and makes the player's Rigidbody kinematic. ResetPlayer restores the collider
 * and the Rigidbody.
 */
using UnityEngine;

public class StairControlPlus : MonoBehaviour

{
    public GameObject ActionRef;
    public bool colliding;
    public GameObject PlayerRef;
    public GameObject TopDestinationRef;

    void Start()
    {
        // The ActionDetector and the Rigidbody are both on the Player.
        ActionRef = GameObject.FindWithTag("Player");
        PlayerRef = GameObject.FindWithTag("Player");
        // A child named TopDestination must exist, or Start throws.
        TopDestinationRef = transform.Find("TopDestination").gameObject;
    }

    void Update()
    {
        if (ActionRef.GetComponent<ActionDetector>().isActivated && colliding == true)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            ActionRef.GetComponent<ActionDetector>().isActivated = false;
            colliding = false;
            PlayerRef.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void ResetPlayer()
    {
        PlayerRef.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Collider>().enabled = true;
    }
}
