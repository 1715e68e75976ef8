/*
 * Drives a caged creature. While ActionDetector.oliUnlocked is false, it plays a chirp at a random
 * pitch every 3 to 5 seconds, and OpenTheCage runs the opening sequence. Opening animates the
 * cage, plays its sound, saves state through StateManager, makes Oli jump after waitTime, and
 * hides the cutscene Oli after animLength, when canvas buttons come back. Once oliUnlocked is
 * true, Update re-fires the open trigger and hides the cutscene Oli every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OliCageControl : MonoBehaviour
{
    public float animLength = 4.7f;
    public float waitTime = 0.5f;
    public GameObject PressurePadRef;
    public Animator animator;

    public GameObject Cutscene_Oli;
    public Animator Cutscene_Oli_Animator;

    private bool olichirping;
    private bool finishedChirping;

    // SFX
    public AudioClip SFX_oliChirp;
    public AudioClip SFX_openCage;
    public AudioClip SFX_oliJumps;

    AudioRolloffMode linear;


    /// <summary>
    /// Looks the component up on every access and returns the first AudioSource on the object,
    /// which is the one Awake adds unless another already exists.
    /// </summary>
    AudioSource source
    {
        get
        {
            return GetComponent<AudioSource>();
        }
    }
    private bool isColliding;
    void Awake()
    {
        gameObject.AddComponent<AudioSource>();
        source.clip = SFX_oliChirp;
        source.playOnAwake = false;
        source.spatialBlend = 1;
        source.maxDistance = 10;
        linear = AudioRolloffMode.Linear;
        source.rolloffMode = linear;
    }

    private void Start()
    {
        animator = GetComponent<Animator>();    
    }

    // Update is called once per frame
    void Update()
    {
        // olichirping lets only one chirp coroutine wait at a time; finishedChirping, set by
        // OpenTheCage, stops new ones from being scheduled, though one already waiting still
        // plays.
        if(ActionDetector.instance.oliUnlocked == false && olichirping == false && finishedChirping == false)
        {
            olichirping = true;
            // This is the integer overload, so the delay is 3, 4 or 5 seconds.
            float randomTime = UnityEngine.Random.Range(3, 6);
            StartCoroutine(Olichirp(randomTime));
        }

        if(ActionDetector.instance.oliUnlocked == true)
        {
            animator.SetTrigger("isOpened");
            Cutscene_Oli.SetActive(false);
        }
    }



    public IEnumerator Olichirp(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        float pitchLevel = UnityEngine.Random.Range(0.8f, 1.4f);
        source.pitch = pitchLevel;
        source.PlayOneShot(SFX_oliChirp);

        olichirping = false;
    }


    public void OpenTheCage()
    {
        finishedChirping = true;

        StateManager.manager.SendMessage("DisableCanvasButtons");
        StateManager.manager.SendMessage("SaveOliState");
        animator.SetTrigger("isOpened");
        // Both coroutines run together; with the defaults, Oli jumps at 0.5 s and the cutscene Oli
        // is hidden at 4.7 s.
        StartCoroutine(CueOliJumping(waitTime));
        StartCoroutine(HideCutsceneOli(animLength));
        ActionDetector.instance.isActivated = false;
        gameObject.tag = "Wall";
        source.clip = SFX_openCage;
        source.PlayOneShot(SFX_openCage);
    }

    public IEnumerator HideCutsceneOli(float seconds)
    { 
        yield return new WaitForSeconds(seconds);
        Cutscene_Oli.SetActive(false);
        StateManager.manager.SendMessage("EnableCanvasButtons");

    }

    public IEnumerator CueOliJumping(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Cutscene_Oli_Animator.SetTrigger("isJumping");
        ActionDetector.instance.SendMessage("ActivateMagicArms");
        source.PlayOneShot(SFX_oliJumps);

    }
}
