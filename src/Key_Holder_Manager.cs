using UnityEngine;

public class Key_Holder_Manager : MonoBehaviour {

	// General
	public StatePatternGuardian scriptRef;
	private GameObject key;
	private bool DoOnce = true;


	// Use this for initialization
	void Start () {
		scriptRef = GetComponent<StatePatternGuardian> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// DoOnce stops the key from dropping again while health stays at or below zero.
		if ((scriptRef.monsterHealth <= 0) && (DoOnce)) 
		{
			DoOnce = false;
			DropKey ();
		}


	}

	public void DropKey()
	{
		// Spawn a key above this object
		key = Instantiate(Resources.Load("PR_Key_Gold", typeof(GameObject))) as GameObject;

		// Get the drop position
		Vector3 off_Set = new Vector3 (0f, 0.5f, 0f);
		// The key appears 0.5 units above this object.
		key.transform.position = transform.position + off_Set;
	}

}
