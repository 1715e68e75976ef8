/*
 * Adds an AudioSource at Start and sets it up from the inspector fields. When an animation event
 * calls PlayAudioFromAnimationEvent, the clip plays once after delay seconds.
 */
using UnityEngine;

public class PlayAudioFromAnimEvent : MonoBehaviour {

    public AudioClip sound;
    public float delay;
    public int spacialBlendValue;
    public bool playOnStart = true;

    void Start() {
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = playOnStart;
        source.spatialBlend = spacialBlendValue;
    }

    private AudioSource source {

        get {
            return GetComponent<AudioSource>();
        }
    }

    void PlayAudioFromAnimationEvent(){

        Invoke("Play", delay);
    }

    void Play(){
        source.PlayOneShot(sound);
    }
}
