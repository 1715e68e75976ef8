/*
 * Turns a pickup to face the Player-tagged object every frame, then hides its mesh and destroys it
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pickup_Control : MonoBehaviour
{

    public GameObject PlayerRef;
    private float animLength;
    // Start is called before the first frame update
    void Start()
    {
        PlayerRef = GameObject.FindWithTag("Player");
        animLength = 2;
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 axis = PlayerRef.transform.position - transform.position;
        Quaternion lookAt = Quaternion.LookRotation(axis);
        transform.rotation = lookAt;
        // A new coroutine starts every frame; the one from the first frame hides the mesh 2 s in
        // and destroys the object at 2 + 3 = 5 s.
        StartCoroutine(DestroyPickup(animLength));
    }

    public IEnumerator DestroyPickup(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        
        GetComponent<MeshRenderer>().enabled = false;
        
        yield return new WaitForSeconds(seconds + 1);

        Destroy(gameObject);
    }
}
