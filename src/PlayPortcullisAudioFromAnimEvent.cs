/*
 * Sets up two assigned AudioSources at Start and provides two animation-event handlers. Each
 * handler plays its own clip once after delay seconds through Invoke.
 */
using UnityEngine;

public class PlayPortcullisAudioFromAnimEvent : MonoBehaviour {

    public AudioClip portcullisSound;
    public AudioClip ghostDoorSound;

    public AudioSource portcullisSource;
    public AudioSource ghostDoorSource;

    public bool playOnStart;
    public float delay;
    /// <summary>
    /// Used as spatialBlend, where 0 is fully 2D sound and 1 is fully 3D.
    /// </summary>
    public int spacialBlendValue;

    void Start() {

        portcullisSource.clip = portcullisSound;
        portcullisSource.playOnAwake = playOnStart;
        portcullisSource.spatialBlend = spacialBlendValue;

        ghostDoorSource.clip = ghostDoorSound;
        ghostDoorSource.playOnAwake = playOnStart;
        ghostDoorSource.spatialBlend = spacialBlendValue;

        ghostDoorSource.volume = 0.5f;

    }
    
    private void PlayPortcullisSound() {

        Invoke("PlayPortcullis", delay);

    }

    private void PlayGhostDoorSound() {

        // The ghost door volume, set to 0.5 at Start, drops to 0.2 from the first ghost door event
        // onward.
        ghostDoorSource.volume = 0.2f;
        Invoke("PlayGhostDoor", delay);

    }

    private void PlayPortcullis() {

        portcullisSource.PlayOneShot(portcullisSound);

    }

    private void PlayGhostDoor() {

        ghostDoorSource.PlayOneShot(ghostDoorSound);

    }

}
