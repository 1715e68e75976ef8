/*
 * Keeps this object at the guardian's eyes, offset 0.5 along world Z, updating on every physics
 * step.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{

    public GameObject GuardianRef;
    public StatePatternGuardian StatePatternRef;  
    public Transform myTransform; 

    // Start is called before the first frame update
    void Start()
    {
        StatePatternRef = GuardianRef.GetComponent<StatePatternGuardian>(); 
    }

    void FixedUpdate()
    {
        // Example: eyes at (1, 2, 3) put this object at (1, 2, 3.5), whichever way the eyes face.
        transform.position = new Vector3(StatePatternRef.eyes.transform.position.x, StatePatternRef.eyes.transform.position.y, StatePatternRef.eyes.transform.position.z + 0.5f);
    }
}
