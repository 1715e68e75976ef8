/*
 * Runs a one-time painting interaction. An outside call to RotatePainting retags the object, plays
 * a sound and a rotation animation, hides the teleport object, and schedules two follow-up sounds.
 */
using UnityEngine;

public class PaintingControl : MonoBehaviour
{
    public GameObject teleportObject;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public AudioClip magicDispell;
    public AudioClip hagMoaning;

    private bool isPaintingActivated = true;
    
    
    // Start is called before the first frame update
    void Start()
    {         
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RotatePainting()
    {
        // Only the first call has any effect, because the flag is cleared below.
        if (isPaintingActivated)
        {
            // This also clears ActionDetector's activation flag.
            ActionDetector.instance.isActivated = false;

            this.gameObject.tag = "Wall";
            audioSource.PlayOneShot(audioClip);
            GetComponent<Animator>().SetBool("isRotated", true);

            teleportObject.SetActive(false);
            isPaintingActivated = false;

            // Invoke looks the methods up by name, so renaming them stops these sounds without any
            // error.
            Invoke("DispellMagicSound", 1.3f);
            Invoke("HagMoaning", 3.5f);
        }

    }

    void DispellMagicSound()
    {
        audioSource.PlayOneShot(magicDispell);
    }

    void HagMoaning()
    {
        // The lower volume stays on the shared source and applies to every later sound.
        audioSource.volume = 0.4f;
        audioSource.PlayOneShot(hagMoaning);
    }

}
