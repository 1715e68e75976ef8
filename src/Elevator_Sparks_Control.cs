/*
 * Plays a one-time spark effect and sound after a Player-tagged collider enters this trigger. The
 * trigger sets a flag, and Update schedules InitiateParticles 1.4 seconds later. The coroutine
 * then switches off the box collider and plays the particles and clip for 6 seconds before
 * stopping both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Elevator_Sparks_Control : MonoBehaviour {


    public GameObject sparkParticles;
    public ParticleSystem sparkParticleSystem;

    public AudioSource source;
    public AudioClip brokenClip;

    public bool isColliding;
    /// <summary>
    /// Stays true after the first schedule, so later trigger entries only set and clear isColliding
    /// without queuing another Invoke.
    /// </summary>
    bool isScheduled;

    void Start () {

        source = GetComponent<AudioSource>();
        source.clip = brokenClip;
        source.playOnAwake = true;
        source.spatialBlend = 1f;
        source.loop = false;

        sparkParticleSystem = sparkParticles.GetComponent<ParticleSystem>();

	}
	
	void Update () {

        // The flag set by OnTriggerEnter is consumed here; only the first entry schedules the Invoke.
        if (isColliding) {
            isColliding = false;
            if (!isScheduled) Invoke("InitiateParticles", 1.4f);
            isScheduled = true;
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            isColliding = true;
        }
    }

    private void InitiateParticles() {

        StartCoroutine( PlayParticles(6f));
    }

    public IEnumerator PlayParticles(float seconds) {

        GetComponent<BoxCollider>().enabled = false; // switch off collider - so this can't repeat
        sparkParticleSystem.Play();
        source.Play();
        // WaitForSeconds uses scaled time, so pausing the game delays the stop.
        yield return new WaitForSeconds(seconds);
        sparkParticleSystem.Stop();
        source.Stop();

    }

}
