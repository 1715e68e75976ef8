using UnityEngine;

/// <summary>
/// Lives on a guardian and tells its state pattern when another enemy blocks the way.
/// </summary>
public class CollisionTests : MonoBehaviour
{
    public bool isColliding;
    public StatePatternGuardian StatePatternRef;

    // Start is called before the first frame update
    void Start()
    {
        StatePatternRef = GetComponent<StatePatternGuardian>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs a trigger collider on one side; only objects tagged "Enemy" count.
    /// </summary>
    void OnTriggerEnter(Collider target)
    {
        if (target.gameObject.tag == "Enemy")
        {            
            isColliding = true;
            // Nothing in this class sets it back to false.
            StatePatternRef.wayAheadBlockedByGuardian = true;
            Debug.Log("Hitting "+target.gameObject.tag);
        }
    }
}
