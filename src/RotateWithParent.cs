using UnityEngine;

/// <summary>
/// Copies the parent's world rotation each physics step only; position is left alone.
/// </summary>
public class RotateWithParent : MonoBehaviour {

    public Transform parentGameObject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void FixedUpdate()
    {
        Quaternion parentRotation = parentGameObject.transform.rotation;
        transform.rotation = parentRotation;
    }

}
