using UnityEngine;

public class CurrentWaypoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors the waypoint of the AstarAI on "Mover", and that object must exist every frame.
        GameObject mover = GameObject.Find("Mover");
        AstarAI moverAI = mover.GetComponent<AstarAI>();
        transform.position = moverAI.pathPosition;
        
    }
}
