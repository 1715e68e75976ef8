using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Steps toward the object named "TargetSphere" along an A* path, turning toward the current
/// waypoint as it goes.
/// </summary>
public class AstarAI_Stepped : MonoBehaviour
{
    public bool isRunning;
    public Vector3 pathPosition;
    public float moveSpeed = 3f;
    public float nextWaypointDistance = 0.5f;
    public GameObject target;

    private Seeker seeker;
    public Path path;
    public int currentWaypoint = 0;

    // Start is called before the first frame update
    public void Start()
    {
        target = GameObject.Find("TargetSphere");
        seeker = GetComponent<Seeker>();
        seeker.StartPath(transform.position, target.transform.position, OnPathComplete);

    }

    public void OnPathComplete(Path p)
    {
        Debug.Log("Yay, we got a path back. Did it have an error? " + p.error);
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        //Check if path is null
        if (path == null)
        { 
            return;
        }

        // The last waypoint is approached too, and Update stops only once the index passes the
        // end.
        if (currentWaypoint >= path.vectorPath.Count)
        {
            Debug.Log("End Of Path Reached");
            return;
        }


        //Get the current path position witin the waypoint counter range
        pathPosition = path.vectorPath[currentWaypoint];

        RaycastHit hit;
        
        // A 0.5 unit forward ray that hits a Player-tagged collider calls Captured.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 0.5f))
        {
            if (hit.collider.CompareTag("Player"))
            {
                Captured();
            }
        }

        // MoveSequence clears isRunning before its wait, so a new step starts every frame.
        if (!isRunning)
        {
            Debug.Log("Is code reaching this point???");
            StartCoroutine(MoveSequence());
          

        }

        //Advance to the next waypoint once close enough
        if (Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance) 
        {
            currentWaypoint++;
        }
    }

    IEnumerator MoveSequence()
    {
        Debug.Log("Move sequence initiated");

        isRunning = true;


        var newRotation = Quaternion.LookRotation(pathPosition - transform.position);

        //Make sure the z and x rotations don't effect the lookat coordinate
        newRotation.z = 0; newRotation.x = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 16);
        var endPosition = path.vectorPath[currentWaypoint];
        // Height is pinned regardless of the waypoint's height.
        endPosition.y = 0.5f;
        float step = moveSpeed * Time.deltaTime;
        // At moveSpeed 3 and 60 fps the fraction is 0.05, so each frame covers about 5% of the
        // remaining distance.
        transform.position = Vector3.Lerp(transform.position,endPosition,step);

        isRunning = false;

        yield return new WaitForSeconds(1f);


    }

    void Captured()
    {
        Debug.Log("Captured");
        var newRotation = Quaternion.LookRotation(pathPosition - transform.position);

        //Make sure the z and x rotations don't effect the lookat coordinate
        newRotation.z = 0; newRotation.x = 0;

        //Apply the rotation to the AI.
        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 8f);
    }

}
