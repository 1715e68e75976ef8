using UnityEngine;

/// <summary>
/// Takes 10 health from the tagged "Player" whenever any collider enters this trigger.
/// </summary>
public class HealthDepletor : MonoBehaviour
{
    public GameObject playerRef;
    public HealthManager healthManager;
    // find the player before the first frame update
    void Awake()
    {
        playerRef = GameObject.FindWithTag("Player");
    }
    void Start()
    {
        // Runs after Awake, so playerRef is already found; if no object has the "Player" tag this
        // throws.
        healthManager = playerRef.GetComponent<HealthManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter()
    {
        healthManager.DecrementHealth(10);
    }
}
