using UnityEngine;
using Pathfinding;

/// <summary>
/// Exposes width and height to the Inspector, and the lifecycle methods are empty.
/// </summary>
public class PathfindingTest : MonoBehaviour
{
    public int width;
    public int height;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
