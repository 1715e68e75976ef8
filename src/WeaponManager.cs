/*
 * Lets a guardian's sword hurt the player. Start walks up to the enemy carrying the sword, then
 * caches its guardian state, attack length and player target; the walk must run first. While the
 * player is in front, beyond the back-step distance, and the guardian is not alert, a sword point
 * within swordThreshold lands one hit. A hit plays a thud, lowers the player's health, records the
 * contact point, and blocks further hits for one attack length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public GameObject weaponWielder;
    public GameObject playerRef;

    //Guardian Stuffs
    public StatePatternGuardian guardian;

    public bool swordContacting;
    public Vector3 contactPoint;
    public float attackTime;

    public GameObject SwordPoint;
    public float swordDistanceToPlayer;
    public bool hitSomething;
    public int swordDamage = 10;
    public float swordThreshold = 0.6f;


    // Use this for initialization
    void Start()
    {
        //Find Parent Enemy With (TAG) 
        FindParentWithTag(gameObject, "Enemy");

        //User Statepattern to find player
        guardian = weaponWielder.GetComponent<StatePatternGuardian>();
        // The full attack length is the lockout, e.g. 1.0 s between hits.
        attackTime = guardian.Animation_Attack_Length;
        playerRef = weaponWielder.GetComponent<StatePatternGuardian>().playerTarget;
    }

    // Update is called once per frame
    void Update()
    {

        if (guardian.playerInFront && guardian.distanceToPlayer > guardian.backStepThreshold)
        {
            swordDistanceToPlayer = Vector3.Distance(playerRef.transform.position, SwordPoint.transform.position);
            // With the default threshold, a distance of 0.55 hits and 0.65 does not.
            if (swordDistanceToPlayer <= swordThreshold && !hitSomething && guardian.currentState != guardian.alertState)
            {
                hitSomething = true;

                //Play Thuds Sound Effects
                weaponWielder.GetComponent<Audio_Manager_Enemies>().PlayThudSound();

                HealthManager.instance.DecrementHealth(swordDamage);
                HealthManager.instance.UpdateContactPoint(SwordPoint.transform.position);
                                
                StartCoroutine(ResetWeapon(attackTime));
            }
        }
    }



    public IEnumerator ResetWeapon(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        hitSomething = false;
    }


    /// <summary>
    /// The walk always goes on to the root, so the outermost ancestor tagged "Enemy" wins. If none
    /// is found, weaponWielder keeps its inspector value.
    /// </summary>
    private void FindParentWithTag(GameObject parentObject, string tag)
    {
        Transform parentTransform = parentObject.transform;
        while (parentTransform.parent != null)
        {
            //Check if the parent has the Tag
            if (parentTransform.parent.tag == "Enemy")
            {
                weaponWielder = parentTransform.parent.gameObject;

            }
            parentTransform = parentTransform.parent.transform;
        }
    }
}
