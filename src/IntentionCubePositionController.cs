using UnityEngine;

public class IntentionCubePositionController : MonoBehaviour
{
    //In order to move the intent cube to the position in the array
    private Vector3 Offset = new Vector3(0, 0.5f, 0);
    public GameObject GuardianRef;
    public StatePatternGuardian StatePatternRef;

    // Start is called before the first frame update
    void Start()
    {
        // This object must be a direct child of the guardian, because the component is read from
        // the parent.
        GuardianRef = transform.parent.gameObject;
        StatePatternRef = GuardianRef.GetComponent<StatePatternGuardian>();
    }

    // Update is called once per frame
    void Update()
    {
        // Tracks the guardian's endPosition, raised half a unit, every frame.
        transform.position = StatePatternRef.endPosition + Offset;
    }
}
