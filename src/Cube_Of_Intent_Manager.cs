/*
 * Reports through isTriggering whether a Player-tagged collider is inside this trigger. On Start
 * it caches the guardian's StatePatternGuardian and then deactivates its own GameObject.
 */
using UnityEngine;

public class Cube_Of_Intent_Manager : MonoBehaviour
{

    //Setting Cube of intent to deactivated when level loads
    public GameObject GuardianRef;
    public StatePatternGuardian StatePatternRef;

    public bool isTriggering;

    void Start()
    {
        StatePatternRef = GuardianRef.GetComponent<StatePatternGuardian>();
        // An inactive object receives no trigger callbacks, so isTriggering stays unchanged until
        // something switches this object back on.
        this.gameObject.SetActive(false);
    }


    public void Update()
    {

    }

    public void FixedUpdate()
    {

    }
    //Set IsTriggering to true when the player triggers

    public void OnTriggerEnter(Collider Col)
    {
        if (Col.tag == "Player")
        {
            isTriggering = true;
        }
    }

    public void OnTriggerStay(Collider Col)
    {
        if (Col.tag == "Player")
        {
            isTriggering = true;
        }
    }

    public void OnTriggerExit(Collider Col)
    {
        if (Col.tag == "Player")
        {
            isTriggering = false;
        }
    }

   
}
