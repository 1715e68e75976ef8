/*
 * Adds sound and sparks to an elevator driven by the Elevator_Control on the same object, polling
 * its liftIsMoving and doorOpen flags each frame. Each flag triggers one event once: music on the
 * first move, and on the first door opening the door sound, followed one second later by the
 * broken-mechanism sound and sparks.
 */
using UnityEngine;

public class Hags_Broken_Elevator_Manager : MonoBehaviour
{

    public AudioClip musicSound;
    public AudioClip doorSound;
    public AudioClip brokenSound;

    public AudioSource source;
    public AudioSource source2;

   
    public bool playOnStart = true;
  
    public Elevator_Control elevator_Control;
   

    public GameObject SparksParticles;
    ParticleSystem sparksParticles;

    bool playAudio = true;
    bool playDoorAudio = true;
    bool playBrokenAudio = true;

    void Start ()
    {
        source.clip = musicSound;
        source.playOnAwake = playOnStart;
        source.spatialBlend = 1;
        // This overwrites any reference set in the inspector, and Update needs the component to be
        // present.
        elevator_Control = GetComponent<Elevator_Control>();

        source2.clip = brokenSound;
        source2.playOnAwake = false;
        source2.spatialBlend = 1;

        sparksParticles = SparksParticles.GetComponent<ParticleSystem>();
    }
   

    void Update()
    {

        if(elevator_Control.liftIsMoving && playAudio)
        {
            playAudio = false;
            source.Play();
        }
        if (elevator_Control.doorOpen && playDoorAudio)
        {

            playDoorAudio = false;
            // source is reused for the door sound, which replaces the music clip and stops its
            // loop.
            source.clip = doorSound;
            source.loop = false;
            source.Play();
           

            Invoke("BustedMechanism", 1f);
        }
        
        

    }

    void BustedMechanism()
    {
        if (playBrokenAudio)
        {
            playBrokenAudio = false;
            source2.loop = false;
            source2.Play();
            sparksParticles.Play();
        }
    }

}
