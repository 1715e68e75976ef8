using UnityEngine;

/// <summary>
/// Plain health counter; it goes below zero freely and nothing here reacts to reaching zero.
/// </summary>
public class Monster_HealthManager : MonoBehaviour {

    public int monsterHealth;
    public int maximumHealth = 100;

	// Use this for initialization
	void Start () {
        // Health is filled at Start, so changes to maximumHealth afterwards do not refill it.
        monsterHealth = maximumHealth;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DecrementHealth(int healthAmount)
    {
        monsterHealth -= healthAmount;
    }
}
