using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Follows an A* path toward the object named "Player" and requests a new path when the player has
/// moved since the last check.
/// </summary>
public class AstarAI : MonoBehaviour
{
    public Vector3 pathPosition;
    public Vector3 lastPosition;
    private bool isRunning = false;
    public Vector3 currentPosition;
    public float moveSpeed = 3f;
    public float rotateSpeed = 3f;
    public GameObject target;

    private Seeker seeker;
    public Path path;
    public int currentWaypoint = 0;
    public int waypointReducer =1;
    

    // Start is called before the first frame update
    public void Start()
    {
        target = GameObject.Find("Player");
        seeker = GetComponent<Seeker>();
        // The search is asynchronous, so path stays null and Update does nothing until
        // OnPathComplete runs.
        seeker.StartPath(transform.position, target.transform.position, OnPathComplete);
        currentPosition = target.transform.position;
        // Seeding lastPosition means the first check only repaths if the player has actually
        // moved.
        lastPosition = currentPosition;

    }

    public void OnPathComplete(Path p)
    {
        Debug.Log("Yay, we got a path back. Did it have an error? " + p.error);
        // A failed search is dropped, and the previous path is kept.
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

        //If at or near end of path
        if (currentWaypoint >= path.vectorPath.Count - waypointReducer)
        {
            Debug.Log("End Of Path Reached");
           
            //Get the current path position witin the waypoint counter range
            pathPosition = path.vectorPath[currentWaypoint];

            Rotate();

            // Near the end the player is still checked, so a player who moves on gets a new path.
            if (!isRunning)
            {
                StartCoroutine(CheckEnemy());
            }

            //return so that it skips the rest of the logic below
            return;
        }

        //Get the current path position witin the waypoint counter range
        pathPosition = path.vectorPath[currentWaypoint];
        Move();
        Rotate();
    }

    void Rotate()
    {
        //Get the current path position witin the waypoint counter range
        Vector3 lookatpos = path.vectorPath[currentWaypoint];

        //Get quaternion lookat from GO to current waypoint
        Quaternion newRotation = Quaternion.LookRotation(lookatpos - transform.position);

        //Make sure the z and x rotations don't effect the lookat coordinate
        newRotation.z = 0; newRotation.x = 0;

        //Apply the rotation to the AI.
        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * rotateSpeed);
    }

    void Move()
    {
        //Get the current path position witin the waypoint counter range
        Vector3 endPos = path.vectorPath[currentWaypoint];

        //Apply the movement to the AI between the two points
        transform.position = Vector3.Lerp(transform.position, endPos, Time.deltaTime * moveSpeed);

        //Once at the coordinate, start the enemy activity coroutine
        if (transform.position == endPos)
        {
            // The flag prevents overlapping checks while a previous one is still waiting.
            if (!isRunning)
            {
                StartCoroutine(CheckEnemy());
            }
            currentWaypoint++;
            return;
        }
    }

    public IEnumerator CheckEnemy()
    {
        isRunning = true;
        
        //Set the current target position of the player 
        currentPosition = target.transform.position;
        //Check if the player has changed their position since the last check
        if (currentPosition == lastPosition)
        {
            Debug.Log("No change in position");
            // While the player stands still, isRunning stays true for one second, so no new check
            // starts.
            yield return new WaitForSeconds(1f);

        }
        else
        {
            //set the last player position.
            lastPosition = currentPosition;
            Debug.Log("Target has moved!!!!!!!!!");

            //Restart the pathfinding back to the new location
            seeker.StartPath(transform.position, target.transform.position, OnPathComplete);

            if (currentWaypoint == 0)
            {
                yield return new WaitForSeconds(0.1f);
            }


        }
        isRunning = false;
    }
}
