/*
 * Drives the hag's spell-casting cycle. Either attack flag starts a random 2–5 s pause, which
 * zeroes animator layer 1 and then sets readyToFire. Outside FightStateHag, Update then triggers
 * the cast animation, blends layer 1 up over 0.5 s and runs a 2 s firing window. When that window
 * ends, isFiringMagicBolts is cleared so the next pause can begin. SpawnMagic aims a power bolt
 * and a lightning strike from the hag's emit point toward the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hags_MagicAttack_Ability : MonoBehaviour
{
    //References
    public Transform PR_HagsPowerBolt;
    public Transform Hags_LightningStrike;
    public bool isFiringMagicBolts;
    public bool casting;

    public float firingTime;
    private bool readyToFire;
    private Vector3 emitPointRef;

    private Quaternion emitRotation;

    public Animator animatorRef;
    public float currentWeight;

    public GameObject PlayerRef;

    public float firingTimeMin = 2f;
    public float firingTimeMax = 5f;

    public bool usingHagsMagicAttack;
    public bool usingHagsArialAttack;

    bool foundPlayer;



    // Use this for initialization
    void Start()
    {
        animatorRef = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (StateManager.manager.Player != null && !foundPlayer)
        {
            foundPlayer = true;
            PlayerRef = StateManager.manager.Player;
        }
        if (StatePatternHag.instance.monsterHealth > 0)
        {

            // Both attack flags start the same pause. isFiringMagicBolts blocks a second pause
            // while one cycle is running.
            if (usingHagsMagicAttack && !isFiringMagicBolts)
            {
                isFiringMagicBolts = true;
                firingTime = Random.Range(firingTimeMin, firingTimeMax);
                StartCoroutine(PauseBetweenShots(firingTime));
            }

            if (usingHagsArialAttack && !isFiringMagicBolts)
            {
                isFiringMagicBolts = true;
                firingTime = Random.Range(firingTimeMin, firingTimeMax);
                StartCoroutine(PauseBetweenShots(firingTime));
            }

            // readyToFire stays set while the hag is in FightStateHag, so the cast waits until she
            // leaves that state.
            if (readyToFire && StatePatternHag.instance.currentStateName != "FightStateHag")
            {
                readyToFire = false;
                casting = true;
                StartCoroutine(FireMagicBolts(2f));
                StartCoroutine(BlendAnimationLayer(1, 0.5f));
            }
        }
    }

    /// <summary>
    /// Resetting the layer weight here means each blend starts from zero.
    /// </summary>
    public IEnumerator PauseBetweenShots(float seconds)
    {
        animatorRef.SetLayerWeight(1, 0);
        currentWeight = 0;
        yield return new WaitForSeconds(seconds);
        readyToFire = true;
    }


    public IEnumerator FireMagicBolts(float seconds)
    {
        animatorRef.SetTrigger("isFiringMagic");
        yield return new WaitForSeconds(seconds);
        readyToFire = false;
        isFiringMagicBolts = false;
        // The blend has brought the layer to full weight; the next pause zeroes both again.
        currentWeight = 1;
        casting = false; 
    }

    /// <summary>
    /// Each frame lerps from the current weight with t = elapsed/seconds. For example, at 0.25 s of
    /// 0.5 s it moves halfway from wherever it is. The loop exits before t reaches 1, so the last
    /// value set may fall just short of the target.
    /// </summary>
    public IEnumerator BlendAnimationLayer(int targetWeight, float seconds)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime < seconds)
        {
            currentWeight = Mathf.Lerp(currentWeight, targetWeight, (elapsedTime / seconds));
            animatorRef.SetLayerWeight(1, currentWeight);
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// The target is the player's position shifted 0.2 units down along the hag's own up axis. Both
    /// prefabs spawn at the emit point facing that target, replacing the emit point's own rotation.
    /// </summary>
    private void SpawnMagic()
    {
        emitPointRef = StatePatternHag.instance.combatsparksemitpoint.transform.position;
        emitRotation = StatePatternHag.instance.combatsparksemitpoint.transform.rotation;

        //Determine Player Position relative to weapons position
        var relativePlayerEnemy = transform.TransformDirection(new Vector3(0, -0.2f, 0));
        var playerPos = PlayerRef.transform.position + relativePlayerEnemy;
        var relativePos = playerPos - emitPointRef;
        var hitRotation = Quaternion.LookRotation(relativePos);
        emitRotation = hitRotation;


        Instantiate(PR_HagsPowerBolt, emitPointRef, emitRotation);
        Instantiate(Hags_LightningStrike, emitPointRef, emitRotation);
    }

}
