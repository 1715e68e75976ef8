/*
 * Makes a guardian cast while in "Chase State". Each volley fires the animator trigger, holds
 * layer 1 at full weight for a random 2–3 s, and then drops it to zero. If the guardian is still
 * chasing, the next volley starts on the following frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagicAttack_Ability : MonoBehaviour
{

    public StatePatternGuardian StateManagerRef;
    public Transform PR_MagicBolt;
    bool isFiringMagicBolts;

    float firingTime;

    Vector3 emitPointRef;

    public Animator animatorRef;
    
    // Use this for initialization
    void Start()
    {
        StateManagerRef = GetComponent<StatePatternGuardian>();
        animatorRef = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //Get StateManager Status
        if (StateManagerRef.currentStateName == "Chase State" && !isFiringMagicBolts)
        {
            firingTime = Random.Range(2f, 3f);
            StartCoroutine(FireMagicBolts(firingTime));
        }
    }

    public IEnumerator FireMagicBolts(float seconds)
    {
        // The flag is set before the first yield, so later Update calls see it at once and start
        // no second volley.
        isFiringMagicBolts = true;
        animatorRef.SetTrigger("isFiringMagic");
        animatorRef.SetLayerWeight(1, 1);
        yield return new WaitForSeconds(seconds);
        isFiringMagicBolts = false;
        animatorRef.SetLayerWeight(1, 0);
    }

    private void SpawnMagic()
    {
        //Find Emit Point
        emitPointRef = StateManagerRef.combatsparksemitpoint.transform.position;
        // The bolt takes the guardian's facing, not a direction toward the player.
        Quaternion emitRotation = GetComponent<Transform>().rotation;

        //Spawn particles
        Instantiate(PR_MagicBolt, emitPointRef, emitRotation);
    }
}
