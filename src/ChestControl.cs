/*
 * Opens a chest on request and rolls a random pickup from it. OpenChest plays the open sound and
 * fires the Animator trigger. It then uses up the shared ActionDetector activation flag, marks the
 * chest open, retags it, and stores a random number in randomInt for ShowItem to read. ShowItem
 * spawns the pickup model as a child of the chest at once. Each stat change and pop effect runs as
 * a coroutine that waits animLength seconds, so it lands after the opening animation. All health
 * and mana changes go through the HealthManager singleton.
 */
using UnityEngine;
using System.Collections;

public class ChestControl : MonoBehaviour
{
    bool isColliding=false;
    public bool chestOpen=false;
    private Animator Castle_Chest_ControllerRef;
    /// <summary>
    /// Start overwrites this with 2, so any Inspector value is replaced; every delayed effect in
    /// this class waits this long.
    /// </summary>
    public float animLength=0.0f;
    /// <summary>
    /// One source is shared by the open sound and the pickup warble, and whichever clip is assigned
    /// last is the one that plays.
    /// </summary>
    public AudioSource SFX_Chest_Source;    
    public AudioClip SFX_OpenChest;
    public AudioClip SFX_PickupWarble;	  
    private int randomInt;    
    /// <summary>
    /// Added to the chest's world position to place the pop effect; the default lifts it half a
    /// unit.
    /// </summary>
    public Vector3 offset = new Vector3(0.0f,0.5f, 0f);
    /// <summary>
    /// Mana granted by case 9 of ShowItem.
    /// </summary>
    private int potionManaAmount=100;

    // Use this for initialization
    void Start()
    {

        Castle_Chest_ControllerRef = GetComponent<Animator>();
        animLength = 2.0f;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void OpenChest()
    {
        SFX_Chest_Source.clip = SFX_OpenChest;
		SFX_Chest_Source.Play();
        Castle_Chest_ControllerRef.SetTrigger("isOpened");
        // Clears the activation flag on the ActionDetector singleton so the press that opened this
        // chest is used up; the door, lift and crystal ball controls also reset it after acting.
        ActionDetector.instance.isActivated = false;
        chestOpen = true;
        // From here on the object is tagged Wall, so tag-based checks treat it as a wall rather
        // than by its old tag.
        tag = "Wall";

        // Exactly one of these two branches runs. Without oliUnlocked the integer roll stays
        // within cases 1 to 5; the wider range adds the later cases.
        if (ActionDetector.instance.oliUnlocked)
        {
            randomInt = Random.Range(1, 9);
            ShowItem();
        }
        if (!ActionDetector.instance.oliUnlocked)
        {
            randomInt = Random.Range(1, 6);
            ShowItem();
        }
    }

    public void ShowItem()
    {
        // randomInt must be set before this call, and OpenChest does so. Each case loads its
        // prefab from Resources, spawns it at the chest and parents it to the chest, then queues
        // delayed effects. For example, case 4 adds 50 health and removes 20 mana, both animLength
        // (2) seconds after opening. A value that matches no case spawns nothing.
        switch (randomInt)
        {
            case 1: // TRAP_BAD_HEALTH_FISH
                var prefab1 = Resources.Load("Pickups/PR_Badhealth_Fish") as GameObject;
                var pickup1 = Instantiate(prefab1, transform.position, Quaternion.identity);
                pickup1.transform.parent = GetComponent<Transform>();
                StartCoroutine(DecrementHealth(10));
                StartCoroutine(ParticleEffectDark());
                break;

            case 2: // TRAP_EVIL_EYES
                var prefab2 = Resources.Load("Pickups/PR_Evil_Eyes") as GameObject;
                var pickup2 = Instantiate(prefab2, transform.position, Quaternion.identity);
                pickup2.transform.parent = GetComponent<Transform>();
                // This trap has no pop effect or warble, only the health loss.
                StartCoroutine(DecrementHealth(20));
                break;

            case 3: // HEALTH_APPLE
                var prefab3 = Resources.Load("Pickups/PR_Health_Apple") as GameObject;
                var pickup3 = Instantiate(prefab3, transform.position, Quaternion.identity);
                pickup3.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementHealth(60));
                StartCoroutine(ParticleEffect());
                break;

            case 4: // HEALTH_CAKE
                var prefab4 = Resources.Load("Pickups/PR_Health_Cake") as GameObject;
                var pickup4 = Instantiate(prefab4, transform.position, Quaternion.identity);
                pickup4.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementHealth(50));
                // The cake trades mana for health, and both changes land together after
                // animLength.
                StartCoroutine(DecrementMana(20));
                StartCoroutine(ParticleEffect());
                break;

            case 5: // HEALTH_PIE
                var prefab5 = Resources.Load("Pickups/PR_Health_Pie") as GameObject;
                var pickup5 = Instantiate(prefab5, transform.position, Quaternion.identity);
                pickup5.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementHealth(40));
                StartCoroutine(ParticleEffect());
            break;

            case 6: // HEALTH_POTION
                var prefab6 = Resources.Load("Pickups/PR_Health_Vial") as GameObject;
                var pickup6 = Instantiate(prefab6, transform.position, Quaternion.identity);
                pickup6.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementHealth(100));
                StartCoroutine(ParticleEffect());
                break;

            case 7: // TRAP_HEALTH_EVIL_GEM	
                var prefab7 = Resources.Load("Pickups/PR_Magic_EvilGem") as GameObject;
                var pickup7 = Instantiate(prefab7, transform.position, Quaternion.identity);
                pickup7.transform.parent = GetComponent<Transform>();
                StartCoroutine(DecrementMana(20));
                StartCoroutine(DecrementHealth(10));
                StartCoroutine(ParticleEffectDark());
                break;

            case 8: // MAGIC_OGHAM
                var prefab8 = Resources.Load("Pickups/PR_Magic_Ogham") as GameObject;
                var pickup8 = Instantiate(prefab8, transform.position, Quaternion.identity);
                pickup8.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementMana(50));
                StartCoroutine(ParticleEffect());
                break;

            case 9: // MAGIC_POTION
                var prefab9 = Resources.Load("Pickups/PR_Magic_Vial") as GameObject;
                var pickup9 = Instantiate(prefab9, transform.position, Quaternion.identity);
                pickup9.transform.parent = GetComponent<Transform>();
                StartCoroutine(IncrementMana(potionManaAmount));
                StartCoroutine(ParticleEffect());
                break;
        }
    }

    /// <summary>
    /// Each of these four coroutines waits animLength, then applies one change through
    /// HealthManager, so several started together all fire after the same delay.
    /// </summary>
    public IEnumerator DecrementHealth(int amount)
    {
        yield return new WaitForSeconds(animLength);
        HealthManager.instance.DecrementHealth(amount);
    }

    public IEnumerator IncrementHealth(int amount)
    {
        yield return new WaitForSeconds(animLength);
        HealthManager.instance.IncrementHealth(amount);
    }

    public IEnumerator DecrementMana(int amount)
    {
        yield return new WaitForSeconds(animLength);
        HealthManager.instance.DecrementMana(amount);
    }

    public IEnumerator IncrementMana(int amount)
    {
        yield return new WaitForSeconds(animLength);
        HealthManager.instance.IncrementMana(amount);
    }

    public IEnumerator ParticleEffect()
    {
        yield return new WaitForSeconds(animLength);
        // Runs after animLength, so the pop appears once the lid has opened. The prefab is created
        // at the chest, parented to it, then moved up by offset; a chest at (3, 0, 7) gets its pop
        // at (3, 0.5, 7).
        var prefab = Resources.Load("Pickups/PR_Pickup_Pop") as GameObject;
        var clone = Instantiate(prefab, transform.position, Quaternion.identity);
        // Set its parent
        clone.transform.parent = GetComponent<Transform>();
        // Set its position above the chest
        clone.transform.position = transform.position + offset;
        //SFX
        SFX_Chest_Source.clip = SFX_PickupWarble;
		// Swapping the clip and calling Play restarts the shared source, cutting off the open
		// sound if it is still playing.
		SFX_Chest_Source.Play();
    }

    public IEnumerator ParticleEffectDark()
    {
        // Same steps as ParticleEffect, but with the dark pop prefab that the trap cases use.
        yield return new WaitForSeconds(animLength);
        
        var prefab = Resources.Load("Pickups/PR_Pickup_Pop_Dark") as GameObject;
        var clone = Instantiate(prefab, transform.position, Quaternion.identity);
        // Set its parent
        clone.transform.parent = GetComponent<Transform>();
        // Set its position above the chest
        clone.transform.position = transform.position + offset;
        //SFX
        SFX_Chest_Source.clip = SFX_PickupWarble;
		SFX_Chest_Source.Play();
    }
}
