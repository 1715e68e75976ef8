/*
 * Drives a spike trap from trigger contacts: entering sets flags, and Update turns them into
 * damage. A player takes 40 damage at once and all four damage indicators are shown. An enemy is
 * spiked one second later for 150. A coroutine lowers the trap animation two seconds after each
 * hit, and any collider leaving clears spikeTrapActive and both hit flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spikes_Trap_Manager : MonoBehaviour
{
    Animator SpikesAnimatorControllerRef;
    public bool spikeTrapActive;
    GameObject EnemyRef;
    public AudioClip AudioRef;
    private AudioSource source;
    public bool playerHit;
    public bool enemyHit;

    void Start()
    {
        SpikesAnimatorControllerRef = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The player branch does not check spikeTrapActive; clearing playerHit first limits each
        // entry to a single hit.
        if (playerHit) 
        {
            playerHit = false;
            HealthManager.instance.SendMessage("DecrementHealth", 40);
            UIButtonListeners.instance.SendMessage("DisplayDamageAhead");
            UIButtonListeners.instance.SendMessage("DisplayDamageRightSide");
            UIButtonListeners.instance.SendMessage("DisplayDamageBehind");
            UIButtonListeners.instance.SendMessage("DisplayDamageLeftSide");
            StartCoroutine(ResetTrapAfterSeconds(2));
        }



        // Both coroutines start in the same frame, so the enemy is spiked at 1 second and the trap
        // lowers 1 second after that.
        if (spikeTrapActive == true && enemyHit)
        {
            enemyHit = false;
            StartCoroutine(SpikeEnemyAfterSeconds(1));
            StartCoroutine(ResetTrapAfterSeconds(2));
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            spikeTrapActive = true;
            SpikesAnimatorControllerRef.SetBool("Trap_Activated", true);
            source.PlayOneShot(AudioRef, 1F);
            playerHit = true;
        }

        if (col.tag == "Enemy")
        {
            spikeTrapActive = true;
            enemyHit = true;
            EnemyRef = col.gameObject;
        }
    }

    void OnTriggerStay(Collider col)
    {

    }

    /// <summary>
    /// Any collider leaving clears both hit flags, so a pending hit is dropped if a collider leaves
    /// before Update handles it.
    /// </summary>
    void OnTriggerExit()
    {
        spikeTrapActive = false;
        playerHit = false;
        enemyHit = false;
    }

    public IEnumerator SpikeEnemyAfterSeconds(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SpikesAnimatorControllerRef.SetBool("Trap_Activated", true);
        source.PlayOneShot(AudioRef, 1F);
        // The enemy may be destroyed during the one-second wait.
        if (EnemyRef != null)
        {
            EnemyRef.GetComponent<StatePatternGuardian>().DecrementHealth(150);
        }
    }

    public IEnumerator ResetTrapAfterSeconds(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SpikesAnimatorControllerRef.SetBool("Trap_Activated", false);
    }
}
