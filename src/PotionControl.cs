/*
 * Health potion. Update polls the MessageCollisionHealthPotion on its PressurePad child. Once the
 * player is on the pad and ActionDetector reports an activated potion action, it uses up the
 * potion and adds potionHealthAmount through HealthManager two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotionControl : MonoBehaviour
{
    public MessageCollisionHealthPotion MessageCollisionHealthPotionScriptRef;
    public int potionHealthAmount = 20;
    public AudioClip sound;
    AudioSource source
    {
        get
        {
            return GetComponent<AudioSource>();
        }
    }
    private bool isColliding;

    void Start()
    {
        // Needs a child named PressurePad that carries MessageCollisionHealthPotion; otherwise
        // Start throws and every Update fails on the null reference.
        MessageCollisionHealthPotionScriptRef = transform.Find("PressurePad").GetComponent<MessageCollisionHealthPotion>();

        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;


    }

    // Update is called once per frame
    void Update()
    {
        // Clearing isDetectingAPotion and isActivated inside the branch makes it run once per
        // activation, not on every following frame.
        if (MessageCollisionHealthPotionScriptRef.isColliding && ActionDetector.instance.isActivated && ActionDetector.instance.isDetectingAPotion)
        {
            GetComponent<BoxCollider>().enabled = false;
            ActionDetector.instance.actionButton.SetActive(false);
            ActionDetector.instance.forwardButton.SetActive(true);
            ActionDetector.instance.isDetectingAPotion = false;
            ActionDetector.instance.isActivated = false;
            Playsound();
            GetComponent<MeshRenderer>().enabled = false;

            // With the default of 20, health rises by 20 two seconds after the sound starts.
            StartCoroutine(DrinkAfterTime(2.0f));


        }

    }

    public IEnumerator DrinkAfterTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        HealthManager.instance.IncrementHealth(potionHealthAmount);


    }

    void Playsound()
    {
        source.PlayOneShot(sound);
    }
}
