/*
 * At level start, places the manager's player at the manager's start position. It then keeps the
 * player kinematic for seconds (0.5 by default) so that gravity does not act on it yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Initialize_Player_Gravity : MonoBehaviour {

    public GameObject PlayerRef;
    bool DoOnce = true;
    public float seconds = 0.5f;


	// Initialize gravity at the beginning of each level
	void Start () {


		
    }
	
	/// <summary>
	/// Runs once, because DoOnce is cleared before the coroutine starts.
	/// </summary>
	void Update () {

        if (DoOnce) {

            PlayerRef = StateManager.manager.Player;

            DoOnce = false;
            StartCoroutine(InitializeGravity(seconds));

        }

    }

    public IEnumerator InitializeGravity(float seconds) {

        PlayerRef.transform.position = StateManager.manager.startPosition;
        PlayerRef.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(seconds);
        PlayerRef.GetComponent<Rigidbody>().isKinematic = false;

    }

}
