/*
 * Opens the portcullis the first time the player is inside its trigger. It sets the Animator's
 * "Activated" flag and plays the sound once through an AudioSource added at Start.
 */
using UnityEngine;

public class Portcullis_EntranceControl : MonoBehaviour
{
    public AudioClip sound;
    /// <summary>
    /// This field is never assigned, so it stays false and playOnAwake is turned off.
    /// </summary>
    bool playOnStart;
    public Animator animator;
    public int spacialBlendValue = 1;
    public float pitchValue = 1.0f;
    bool DoOnce = true;
    string playerTag = "Player";
    
    /// <summary>
    /// Looks up the component on every access. It relies on the AudioSource added in Start.
    /// </summary>
    private AudioSource source
    {
        get { return this.GetComponent<AudioSource>(); }
    }
    // Start is called before the first frame update
    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = playOnStart;
        source.spatialBlend = spacialBlendValue;
        source.pitch = pitchValue;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        // DoOnce makes the animation and sound fire only on the player's first frame inside the
        // trigger.
        if (other.CompareTag(playerTag) && DoOnce)
        {
            DoOnce = false;
            animator.SetBool("Activated", true); 
            Play();
        }
    }

    void Play()
    {
        source.PlayOneShot(sound);
    }
    
}
