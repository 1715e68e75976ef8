/*
 * Plays the lost-level scene. It fades in and plays the elf's death animation. If Oli is unlocked,
 * Oli runs with a sound; otherwise Oli is hidden. The hag clip plays after 4 seconds. Any key
 * fades to black and, after one second, reloads the level whose number is stored in StateManager's
 * game data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lost_Scene_Manager : MonoBehaviour
{
    public GameObject ElfRef;
    public GameObject CutsceneOliRef;
    public Animator ElfRefAnimator;
    public AudioSource oliSource;
    public AudioSource hagSource;
    public AudioClip hagClip;
    public AudioClip oliClip;
    public LevelFader fader;
    public GameObject LostCanvas;

    bool DoOnce = true;
    bool DoOnceAgain = true;
    bool isComplete = true;

    // Start is called before the first frame update
    void Start()
    {
        UIButtonListeners.instance.SendMessage("FadeFromBlack");

        ElfRef = GameObject.Find("Elf");
        ElfRefAnimator = ElfRef.GetComponent<Animator>();

        // Invoke finds PlayHag by name, so renaming that method breaks this call.
        Invoke("PlayHag", 4f);

        LostCanvas.SetActive(true);
    }

    // Update is called once per frame
    void Update()

    {
        if (DoOnce == true)
        {
            DoOnce = false;
            UIButtonListeners.instance.CameraGUIRef.SetActive(false);
            UIButtonListeners.instance.SendMessage("HideTheCanvas");

            ElfRefAnimator.SetBool("isDead", true);

            if (StateManager.manager.isOliUnlocked == false)
            {
                CutsceneOliRef.SetActive(false);
            }

            if (StateManager.manager.isOliUnlocked == true)
            {
                CutsceneOliRef.GetComponent<Animator>().SetBool("isRunning", true);
                PlayOli();
            }
        }

        // anyKey stays true while a key is held, so this can start several ReStartWithNoAds
        // coroutines. DoOnceAgain lets only the first one load.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.anyKey)
        {
            ReturnToStart(); 
        }
    }

    public void ReturnToStart()
    {
        UIButtonListeners.instance.SendMessage("FadeToBlack");
        StartCoroutine(ReStartWithNoAds(1f));
    }

    public System.Collections.IEnumerator ReStartWithNoAds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        isComplete = true;
        RestartLevel();
    }

    void RestartLevel()
    {
        if (isComplete == true && DoOnceAgain == true)
        {
            DoOnceAgain = false;
            UIButtonListeners.instance.CameraGUIRef.SetActive(true);
            // int.Parse throws on a non-numeric level number. For example, "3" reloads level 3.
            int oldLevelNumber = int.Parse(StateManager.manager.gameRef.Level.number);
            StateManager.manager.LoadLevel(oldLevelNumber);
        }
    }

    void PlayOli()
    {
        oliSource.PlayOneShot(oliClip);
    }

    void PlayHag()
    {
        hagSource.PlayOneShot(hagClip);
    }
}
