using UnityEngine;

/// <summary>
/// Pad that closes its parent door when any collider leaves it.
/// </summary>
public class PressurePad : MonoBehaviour
{
    public GameObject go;

    // Start is called before the first frame update
    void Start()
    {
        // The parent must hold DoorControl.
        go = transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
     
    }

 

    void OnTriggerExit()
    {
        
        go.GetComponent<DoorControl>().CloseTheDoor();

    }
}
