/*
 * Each frame, keeps this object under followTarget in x and z, at followOtherTarget's height plus
 * 0.01.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour {

    public GameObject followTarget;
    public GameObject followOtherTarget;

	void Start () {


	}
	
	void Update () {

        transform.position = new Vector3(followTarget.transform.position.x, followOtherTarget.transform.position.y + .01f, followTarget.transform.position.z);

        
    }
}
