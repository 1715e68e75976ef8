using UnityEngine;

/// <summary>
/// Any player entering this trigger dies at once.
/// </summary>
public class Deathly_TriggerBox : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

    void OnTriggerEnter(Collider Col)
    {
        if (Col.tag == "Player")
        {
            HealthManager.instance.SendMessage("PlayerDeathRoutine");
        }
    }

}
