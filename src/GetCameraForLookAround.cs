using UnityEngine;

public class GetCameraForLookAround : MonoBehaviour {
    public GameObject Camera_RotatingVersionRef;
    public Camera RotatingCamera;

    // Use this for initialization
    void Start () {

        // Found by its full hierarchy path, so it depends on the player being named Player under
        // GameManager.
        Camera_RotatingVersionRef = GameObject.Find("GameManager/Player/Camera_RotatingVersion");
        RotatingCamera = Camera_RotatingVersionRef.GetComponent<Camera>();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
