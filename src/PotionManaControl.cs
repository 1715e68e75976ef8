/*
 * Mana potion, using the same MessageCollisionHealthPotion pad check as the health potion. When
 * triggered, it hides itself, swaps the action button for the forward button, and grants
 * potionManaAmount mana through HealthManager after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotionManaControl : MonoBehaviour
{
    public MessageCollisionHealthPotion MessageCollisionHealthPotionScriptRef;
    public int potionManaAmount = 50;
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
        // A child named PressurePad with that component must exist, or every Update hits a null
        // reference.
        MessageCollisionHealthPotionScriptRef = transform.Find("PressurePad").GetComponent<MessageCollisionHealthPotion>();

        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;


    }

    // Update is called once per frame
    void Update()
    {
        // All three conditions must hold in the same frame; clearing the two ActionDetector flags
        // stops the branch from repeating on later frames.
        if (MessageCollisionHealthPotionScriptRef.isColliding && ActionDetector.instance.isActivated && ActionDetector.instance.isDetectingAPotion)
        {
            GetComponent<BoxCollider>().enabled = false;
            ActionDetector.instance.actionButton.SetActive(false);
            ActionDetector.instance.forwardButton.SetActive(true);
            ActionDetector.instance.isDetectingAPotion = false;
            ActionDetector.instance.isActivated = false;
            Playsound();
            GetComponent<MeshRenderer>().enabled = false;

            // With the default, 50 mana arrives 2 s after the sound starts.
            StartCoroutine(DrinkAfterTime(2.0f));
        }

    }

    public IEnumerator DrinkAfterTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        HealthManager.instance.IncrementMana(potionManaAmount);
    }

    void Playsound()
    {
        source.PlayOneShot(sound);
    }
}
