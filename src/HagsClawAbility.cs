/*
 * Lets the hag's claw damage the player once per swing. Update caches the player from
 * StateManager, then, while the hag sees the player in front and is not standing, measures
 * claw-to-player distance. A hit lowers health, records the claw position as the contact point,
 * and locks out further hits until ResetWeapon runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HagsClawAbility : MonoBehaviour
{
    public GameObject playerRef;
    public float clawDistanceToPlayer;
    public int clawDamage = 10;
    public float attackTime;
    public StatePatternHag hag;
    public bool hitSomething;
    bool foundPlayer;


    // Use this for initialization
    void Start()
    {
        // Read once at start, so later changes to the hag's attack length are not picked up.
        attackTime = hag.Animation_Attack_Length;

    }

    // Update is called once per frame
    void Update()
    {
        //Keep Checking For the player
        if (StateManager.manager.Player != null && !foundPlayer)
        {
            foundPlayer = true;
            playerRef = StateManager.manager.Player;
        }

        if (hag.playerInFront && hag.currentStateName != "StandingStateHag")
        {
            clawDistanceToPlayer = Vector3.Distance(playerRef.transform.position, transform.position);
            if (clawDistanceToPlayer <= 0.5f && !hitSomething)
            {
                hitSomething = true;          
                HealthManager.instance.DecrementHealth(clawDamage);
                playerRef.GetComponent<HealthManager>().UpdateContactPoint(transform.position);
                // The lockout is half the attack animation, e.g. a 1.2 s attack allows another hit
                // after 0.6 s.
                StartCoroutine(ResetWeapon(attackTime/2f));
            }
        }
    }

    public IEnumerator ResetWeapon(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        hitSomething = false;
    }
}
