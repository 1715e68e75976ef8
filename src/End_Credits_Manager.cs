/*
 * Runs the closing sequence once the player exists. It gathers scene and singleton references,
 * parents the player to the ship, and turns off the game cameras and UI. It then shows the elf
 * actor rowing and, after a timed fade, returns to the start state without saving. Control passes
 * from Update to the EndGame coroutine, back to Update through the isEnding flag, then on to
 * WaitThenLoad and ReturnToStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Code;


public class End_Credits_Manager : MonoBehaviour
{
    public GameObject PlayerRef;
    public Animator elf_AnimatorRef;
    public GameObject Elf_ActorRef;
    public GameObject ShipRef;
    public GameObject Camera_PlayerViewRef;
    public GameObject Camera_RotatingVersionRef;
    public GameObject CameraGUI;
    public float animLength = 45f;
    public float waitTime = 1f;
    bool doOnce = true;
    bool isEnding;
    GameObject elfSword;

    void Start()
    {
        ShipRef = GameObject.FindWithTag("Ship");
        PlayerRef = GameObject.FindWithTag("Player");
        Camera_PlayerViewRef = ActionDetector.instance.Camera_PlayerView;
        Camera_RotatingVersionRef = ActionDetector.instance.Camera_RotatingVersion;
        CameraGUI = UIButtonListeners.instance.CameraGUIRef;
        Elf_ActorRef = ActionDetector.instance.elfActorGO;
        elfSword = Elf_ActorRef.GetComponent<Elf_Behaviour>()._sword;
        elf_AnimatorRef = Elf_ActorRef.GetComponent<Animator>();
    }

    void Update()
    {
        // The setup runs a single time and waits until StateManager holds a player; clearing
        // doOnce first keeps later frames from repeating it.
        if (doOnce && StateManager.manager.Player != null)
        {
            doOnce = false;
            // Taken again: through LoadLevel(27) the player is made only after this scene's Start.
            Start();
            // Parenting to the ship makes the player move with it for the rest of the scene.
            PlayerRef.transform.parent = ShipRef.transform;
            Camera_PlayerViewRef.GetComponent<Camera>().enabled = false;
            Camera_RotatingVersionRef.GetComponent<Camera>().enabled = false;
            CameraGUI.GetComponent<Camera>().enabled = false;
            UIButtonListeners.instance.SendMessage("HideTheCanvas");
            ActionDetector.instance.moonSwordArmsRef.SetActive(false);
            ActionDetector.instance.magicArmsRef.SetActive(false);
            ActionDetector.instance.SendMessage("Show_Elf_Actor");
            elf_AnimatorRef.SetBool("isRowing", true);
            elfSword.GetComponent<MeshRenderer>().enabled = false;
            Elf_ActorRef.GetComponent<Elf_Behaviour>().SendMessage("Make_Elf_Oli_Invisible");
            // With animLength 45 the fade starts 44 seconds in, and the default waitTime of 1
            // second puts the return to the start state at 45 seconds.
            StartCoroutine(EndGame(animLength - 1));
        }
        if (isEnding)
        {
            // isEnding is cleared right after starting the coroutine, so WaitThenLoad starts only
            // once for each EndGame run.
            StartCoroutine(WaitThenLoad(waitTime));
            isEnding = false;
        }
    }

    public void ReturnToStart()
    {
        // The GUI camera was turned off when the sequence began, so it is switched back on before
        // leaving.
        CameraGUI.GetComponent<Camera>().enabled = true;
        StateManager.manager.QuitNoSave();
    }

    public IEnumerator EndGame(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        UIButtonListeners.instance.FadeToBlack();
        isEnding = true;
    }

    public IEnumerator WaitThenLoad(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The player is unparented from the ship before QuitNoSave destroys it.
        PlayerRef.transform.parent = null;
        ReturnToStart();
    }
}
