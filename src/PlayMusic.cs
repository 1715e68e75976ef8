/*
 * Adds an AudioSource at Start and configures it from the inspector fields. The first Update
 * schedules playback after the given delay, and FadeOut can later ramp the volume down and stop
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
 
public class PlayMusic : MonoBehaviour {
 
 
    public AudioClip music;
    public float delay;
    public bool loop;
    public bool playOnStart = true;
    /// <summary>
    /// 1 gives fully 3D sound and 0 gives 2D.
    /// </summary>
    public int spacialBlendValue = 1;
    public float pitchValue = 1.0f;
    public float volume = 1.0f;
    public bool isPlaying = true;
    public float countdown = 40;
 
	// Use this for initialization
	void Start () {
        gameObject.AddComponent<AudioSource>();
        source.clip = music;
        source.playOnAwake = playOnStart;
        source.spatialBlend = spacialBlendValue;
        source.pitch = pitchValue;
        source.volume = volume;
        source.loop = loop;
    }
 
	// Update is called once per frame
	void Update () {
        // isPlaying works as a one-shot trigger. Setting it true again schedules another Play
        // after the delay.
        if (isPlaying)
        {
            Invoke("Play", delay);
            isPlaying = false;
        }
    }

    /// <summary>
    /// Looks up the component on every access instead of caching it.
    /// </summary>
    private AudioSource source
    {
        get { return this.GetComponent<AudioSource>(); }
    }
    void Play()
    {
        source.Play();
    }
    public IEnumerator FadeOut()
    {
        // The fade starts from the volume field, not the source's current volume, and loses 1 per
        // second. For example, a volume of 0.5 fades in about half a second.
        float t = volume;
        while (t > 0.0f)
        {
            t -= Time.deltaTime;
            source.volume = t;
            yield return new WaitForSeconds(0.0f);
        }
        source.volume = 0f;
        source.Stop();
    }
}
