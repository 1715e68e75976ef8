/*
 * Unlocks a dungeon door with a key that fades into view and away again. OpenTheDoor plays the key
 * and creak sounds with delays, sets the Animator's Activated bool, retags the door Wall, clears
 * the shared activation flag and raises isFadingUp. On the next frame Update turns each fading
 * flag into a one-second fade coroutine. Two seconds after opening, one coroutine disables the
 * collider and another raises isFadingDown, so the key stays fully visible for about a second
 * before fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DungeonDoor_Lock_Control : MonoBehaviour
{
    public Animator animator;

    public AudioSource SFX_Door_Source;
    public AudioSource SFX_Key_Source;
    public AudioSource SFX_DoorLockFail_Source;
    public AudioClip creakingDoorClip;
    public AudioClip keyOpeningLockClip;
    public AudioClip doorLockfailClip;

    public Renderer render;
    public Material keyMaterial;
    bool isFadingUp;
    bool isFadingDown;
    float pitchLow = 0.5f;
    float pitchHigh = 1.5f;

    Color colourStart = new Color(1f, 1f, 1f, 1f); // Fully visible
    Color colourEnd = new Color(1f, 1f, 1f, 0f); // Fully invisible

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        // Renderer.material gives this renderer its own material instance, so the fade does not
        // affect other objects using the same asset; the key starts fully transparent.
        keyMaterial = render.material;
        keyMaterial.SetColor("_Color", colourEnd);

        SFX_Key_Source.clip = keyOpeningLockClip;
        SFX_Door_Source.clip = creakingDoorClip;
        SFX_DoorLockFail_Source.clip = doorLockfailClip;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFadingUp)
        {
            isFadingUp = false;
            StartCoroutine(FadeUpObject(1.0f));
            
        }
        if (isFadingDown)
        {
            isFadingDown = false;
            StartCoroutine(FadeDownObject(1.0f));
        }
    }

    public void OpenTheDoor()
    {
        SFX_Key_Source.PlayDelayed(0.1f);

        // Float Random.Range picks a pitch between 0.5 and 1.5, so the creak sounds different on
        // each opening.
        float newRandomPitch = Random.Range(pitchLow, pitchHigh);
        SFX_Door_Source.pitch = newRandomPitch;
        // Both delays count from this call: the key sound at 0.1 s and the creak at 1.2 s.
        SFX_Door_Source.PlayDelayed(1.2f);


        animator.SetBool("Activated", true);
        tag = "Wall";
        StartCoroutine(HideColliderAfterSeconds(2f));
        StartCoroutine(HideKeyAfterSeconds(2f));
        ActionDetector.instance.isActivated = false;
        isFadingUp = true;
    }
    
    public void DoorLockFail()
    {
        SFX_DoorLockFail_Source.PlayOneShot(doorLockfailClip);
    }

    public IEnumerator HideColliderAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        GetComponent<Collider>().enabled = false;
    }
    public IEnumerator HideKeyAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        isFadingDown = true;
    }

    public IEnumerator FadeUpObject(float seconds)
    {

        // i grows by deltaTime / seconds each frame. With seconds = 1 at 60 frames per second, it
        // rises by about 0.0167 per frame and reaches 1 after about 60 frames. Color.Lerp clamps
        // i, so an overshoot past 1 still gives full alpha.
        for (float i = 0f; i < 1f;)
        {
            i += Time.deltaTime * (1 / seconds);
            keyMaterial.SetColor("_Color", Color.Lerp(colourEnd, colourStart, i));
            yield return null;
        }
    }

    public IEnumerator FadeDownObject(float seconds)
    {

        // Mirror of the fade up: i runs from 1 down past 0, taking the key from visible to
        // invisible.
        for (float i = 1f; i > 0f;)
        {
            i -= Time.deltaTime * (1 / seconds);
            keyMaterial.SetColor("_Color", Color.Lerp(colourEnd, colourStart, i));
            yield return null;
        }
    }

}
