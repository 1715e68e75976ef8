/*
 * Spawns a copy of spawnObject at spawnPosition. This needs the player inside the trigger,
 * ActionDetector reporting a note, and the player within 0.1 units of this object's position half
 * a second later. Enter stores the player, Stay arms the trigger, Update measures and schedules,
 * and Exit rearms spawning for the next visit.
 */
using UnityEngine;

public class Object_Spawner : MonoBehaviour
{
   

    private string playerTag = "Player";
    public GameObject PlayerRef;
    public float distToPlayer;
    public Vector3 spawnPosition;
    public GameObject spawnObject;
    public Quaternion rotation;
    public string resourceName;


    public bool triggered;
    public bool hasSpawned;
    // Start is called before the first frame update
    void Start()
    {
        resourceName = spawnObject.name;
        rotation = transform.rotation;    
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerRef != null)
        {
            distToPlayer = Vector3.Distance(PlayerRef.transform.position, transform.position);
        }

        // hasSpawned is set before scheduling, so only one SpawnNote is queued per visit; it is
        // reset only in OnTriggerExit.
        if(PlayerRef != null && ActionDetector.instance.isDetectingANote == true && triggered == true && hasSpawned == false)
        {
            hasSpawned = true;
            Invoke("SpawnNote", 0.5f);
            
        }

    }
    void OnTriggerStay(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            triggered = true;
        }
    }

    void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.CompareTag(playerTag))
        {
            PlayerRef = myTrigger.transform.gameObject;
        }
    }

    void OnTriggerExit()
    {
        triggered = false;
        hasSpawned = false;
    }

    void SpawnNote()
    {
        // Uses the distance from the last Update. For example, 0.05 spawns and 0.3 does nothing,
        // and there is no retry until the player leaves and re-enters.
        if (distToPlayer <= 0.1f)
        {
            Instantiate(spawnObject, spawnPosition, rotation);
        }
    }

}
