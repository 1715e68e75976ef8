using UnityEngine;

public class FightingStick_Offset : MonoBehaviour
{
    public Vector3 startPosition;
    public ActionDetector ActionDetectorScript;

    private Animator animator;
    private Collider colliderRef;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.localPosition; // follow the offset but animate on its own
        ActionDetectorScript = GameObject.FindWithTag("Player").GetComponent<ActionDetector>();
        animator = GetComponent<Animator>();
        colliderRef = gameObject.GetComponentInChildren<Collider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each swing needs isActivated set again; the hit collider stays on until no monster is
        // detected.
        if(ActionDetectorScript.isDetectingAMonster && ActionDetectorScript.isActivated)
        {
            colliderRef.enabled = true;
            animator.SetTrigger("isSwingNormal");
            ActionDetectorScript.isActivated = false;
        }

        if (!ActionDetectorScript.isDetectingAMonster)
        {
            colliderRef.enabled = false;
        }
    }

    private void LateUpdate()
    {
        // Adds the start offset again on top of the position left by Update and the animator each
        // frame.
        transform.localPosition += startPosition; 
    }
}
