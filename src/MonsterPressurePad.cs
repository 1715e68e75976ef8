using UnityEngine;

/// <summary>
/// Pad on a door's child that opens the door while anything enters it and closes it on exit.
/// </summary>
public class MonsterPressurePad : MonoBehaviour
{
    public GameObject go;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a parent that has DoorControl, or the trigger calls throw.
        go = transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires for any collider, not only monsters or the player.
    /// </summary>
    private void OnTriggerEnter()
    {
        go.GetComponent<DoorControl>().MonsterOpenTheDoor();
   }

    private void OnTriggerExit()
    {
        go.GetComponent<DoorControl>().MonsterCloseTheDoor();

    }
}
