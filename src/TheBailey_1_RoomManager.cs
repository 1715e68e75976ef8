/*
 * Runs a one-time room cutscene when a Player-tagged collider stays inside this object's trigger.
 * OnTriggerStay only raises a flag, and Update turns that flag into a single PlayCutscene call.
 * PlayCutscene hides the player's UI, cameras and arms, then plays the rig, actor, audio and dust.
 * A coroutine then calls StopCutscene to restore them, remove the wall blocker and play the laugh.
 * Start needs an AudioSource on this same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheBailey_1_RoomManager : MonoBehaviour
{
    public GameObject playerRef;
    public GameObject wallBlocker;
    public ParticleSystem dustParticles;
    private bool isColliding;
    private bool doOnce;
    public GameObject cutsceneRig;
    public GameObject cutsceneActor;
    public AudioClip cutsceneAudioClip;
    public AudioClip hagLaughingClip;
    public AudioSource cutsceneAudioSource;
    private string playerTag = "Player";

    // Start is called before the first frame update
    void Start()
    {
        cutsceneRig.SetActive(false);
        cutsceneActor.SetActive(false);
        // Replaces any source assigned in the Inspector with this GameObject's own; a missing
        // component makes the following lines throw.
        cutsceneAudioSource = GetComponent<AudioSource>();
        cutsceneAudioSource.playOnAwake = false;
        cutsceneAudioSource.loop = false;
        cutsceneAudioSource.clip = cutsceneAudioClip;
        // A blend of 1 makes the sound fully 3D, so its loudness depends on the listener's
        // distance from this object.
        cutsceneAudioSource.spatialBlend = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isColliding && (!doOnce))
        {
            // Set before the call and never cleared, so continued contact in later frames cannot
            // replay the cutscene.
            doOnce = true;
            PlayCutscene();
        }
    }

    void PlayCutscene()
    {
        UIButtonListeners.instance.HideTheCanvas();
        ActionDetector.instance.Camera_PlayerView.SetActive(false);
        ActionDetector.instance.Camera_RotatingVersion.SetActive(false);
        ActionDetector.instance.moonSwordArmsRef.SetActive(false);
        ActionDetector.instance.magicArmsRef.SetActive(false);
        ActionDetector.instance.SendMessage("Show_Elf_Actor");
        StateManager.manager.DisableCanvasButtons();
        cutsceneRig.SetActive(true);
        cutsceneActor.SetActive(true);
        cutsceneAudioSource.Play();
        dustParticles.Play();        
        // StopCutscene runs after 7.66 seconds of scaled time.
        StartCoroutine(WaitForCutsceneToEnd(7.66f));
    }

    void StopCutscene()
    {
        UIButtonListeners.instance.ShowTheCanvas();
        ActionDetector.instance.Camera_PlayerView.SetActive(true);
        ActionDetector.instance.Camera_RotatingVersion.SetActive(true);
        ActionDetector.instance.moonSwordArmsRef.SetActive(true);
        ActionDetector.instance.magicArmsRef.SetActive(true);
        ActionDetector.instance.SendMessage("Hide_Elf_Actor");
        StateManager.manager.EnableCanvasButtons();
        cutsceneRig.SetActive(false);
        cutsceneActor.SetActive(false);
        wallBlocker.SetActive(false);
        dustParticles.Stop();
        // Only the field changes; PlayOneShot plays the laugh without replacing the source's
        // assigned clip.
        cutsceneAudioClip = hagLaughingClip;
        cutsceneAudioSource.volume = 0.3f;
        cutsceneAudioSource.PlayOneShot(cutsceneAudioClip);
    }

    private void OnTriggerStay(Collider Col)
    {
        if (Col.CompareTag(playerTag))
        {
            playerRef = Col.gameObject;
            isColliding = true;
        }
    }

    public IEnumerator WaitForCutsceneToEnd(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StopCutscene();
    }
}
