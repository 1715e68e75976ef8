/*
 * Activates a crystal ball. ActivateCrystalBall fires the Animator trigger, uses up the shared
 * ActionDetector activation flag and retags the object Wall. It then starts two coroutines that
 * wait animLength, one adding 100 mana through HealthManager and one spawning a pop effect above
 * the ball.
 */
using UnityEngine;
using System.Collections;

public class CrystalBall_Control : MonoBehaviour {

    public bool crystalOn=false;
    private Animator Crystal_Ball_ControllerRef;
    /// <summary>
    /// Delay before the mana and pop effect; unlike ChestControl, Start keeps whatever value is set
    /// here.
    /// </summary>
    public float animLength = 1.0f;
    public Vector3 offset = new Vector3(0.0f, 0.5f, 0f);

    // Use this for initialization
    void Start () {
        Crystal_Ball_ControllerRef = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ActivateCrystalBall()
    {
        Crystal_Ball_ControllerRef.SetTrigger("Activate");
        ActionDetector.instance.isActivated = false;
        crystalOn = true;
        tag = "Wall";
        StartCoroutine(IncrementMana(100));
        StartCoroutine(ParticleEffect());
    }
    public IEnumerator IncrementMana(int amount)
    {
        yield return new WaitForSeconds(animLength);
        HealthManager.instance.IncrementMana(amount);
    }

    public IEnumerator ParticleEffect()
    {
        yield return new WaitForSeconds(animLength);
        var prefab = Resources.Load("Pickups/PR_Pickup_Pop") as GameObject;
        var clone = Instantiate(prefab, transform.position, Quaternion.identity);
        // Set its parent
        clone.transform.parent = GetComponent<Transform>();
        // Set its position above the crystal ball
        clone.transform.position = transform.position + offset;
    }
}
