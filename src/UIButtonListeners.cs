using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton hub for the HUD. The on-screen buttons forward to CharController, ActionDetector and
/// StateManager by method name. It also owns pause, quit, damage overlays and fades.
/// </summary>
public class UIButtonListeners : MonoBehaviour {

    // script uses pause structure - press esc and can then quit game or return. 

    // starts off active - which you want
    // switch using pause function
    // quit game and return buttons are disabled
    // on pause - quit game and return enabled
    // selecting quit game turns paused off - show game panel again
    // select return - use same functions

    //source: https://answers.unity.com/questions/1042953/is-it-possible-to-canvas-panel-to-show-upon-exitin.html
    // And: https://forum.unity.com/threads/buttons-inside-panel-not-accessible-on-pause.567330/#post-3697237

    public static UIButtonListeners instance; // use this to reference vars/methods/instances in the class from external scripts

    public GameObject levelFader;

    public GameObject CanvasRef;
    public GameObject CanvasLookAroundRef;
    public GameObject PausePanel;
    public GameObject QuitWarnPanel;
    public GameObject MainGUI;
    public bool isPaused;

    public GameObject Camera_PlayerViewRef;
    public GameObject Camera_RotatingVersionRef;
    public GameObject CameraGUIRef;
    public GameObject LevelShowRef;

    public Button ButtonLeft;
    public Button ButtonRight;
    public Button ButtonBack;
    public Button ButtonForward;
    public Button ButtonRotateRight;
    public Button ButtonRotateLeft;
    public Button ButtonAction;

    public Toggle ButtonCameraPanRef;

    public Image keyImageRef; // key image when Elf has it

    public GameObject ButtonActionGO;
    public GameObject ButtonRearActionGO;
    public GameObject ButtonMonsterGO; // placeholder - third, invisible, button
    public GameObject ButtonMonsterRearGO;
    public GameObject ImageActionGO;
    public GameObject ImageActionRearGO;
    public GameObject ButtonForwardGO;
    public GameObject ButtonBackwardGO;

    public Slider HealthSlider;
    public GameObject ManaSliderGO;
    public Slider ManaSlider;

    public Image OverlayDamageLeftRef;
    public Image OverlayDamageRightRef;
    public Image OverlayDamageAheadRef;
    public Image OverlayDamageBehindRef;
    public Image OverlayDamageImage;
    public Image FullScreenDeathImage;

    public GameObject Overlay_ImageRef;
    public bool isWarned;
    private float alphaDuration = 1f;
    public GameObject CanvasOverlaid;
    private int r; // color values
    private int g;
    private int b;
    private float iFadeParam;

    /**********************************************************************************************/

    private void Awake() {
        // The first instance wins. A later copy still runs, but instance keeps pointing to the
        // first.
        if (instance == null) {
            instance = this;
        }
    }

    void Start() {

        // GameObject.Find only returns active objects, so each of these must be active in the
        // scene at load. Canvas_Lookaround and GUI_LevelShow_Canvas are found first and only then
        // switched off.
        CanvasRef = GameObject.Find("Canvas");
        CanvasLookAroundRef = GameObject.Find("Canvas_Lookaround");
        CanvasLookAroundRef.SetActive(false);

        // A name containing slashes is matched as a hierarchy path under Canvas.
        PausePanel = GameObject.Find("Canvas/PausePanel");
        QuitWarnPanel = GameObject.Find("Canvas/QuitWarning");
        MainGUI = GameObject.Find("Canvas/MainGUI");
        CanvasOverlaid = GameObject.Find("CanvasOverlaid");
        // enable this
        CanvasOverlaid.GetComponent<Canvas>().enabled = true;

        LevelShowRef = GameObject.Find("GUI_LevelShow_Canvas");

        // turn off elemental button until you get it - or set access to it as non-interactable
        ButtonActionGO.SetActive(false);
        ButtonRearActionGO.SetActive(false);
        ButtonMonsterGO.SetActive(false);
        ButtonMonsterRearGO.SetActive(false);

        // StateManager.manager must already exist when this Start runs.
        StateManager.manager.CanvasRef = CanvasRef;
        StateManager.manager.CanvasLookaroundRef = CanvasLookAroundRef;
        StateManager.manager.PausePanelRef = PausePanel;

        // Both panels follow the inspector value of isPaused.
        PausePanel.SetActive(isPaused);
        QuitWarnPanel.SetActive(isPaused);
        HideDamageOverlays(); // for when the player starts in a new level (or died last level)

        // key
        keyImageRef.enabled = false;

        LevelShowRef.SetActive(false);

    }

    void Update() {

        // Escape (the Cancel button) pauses and resumes play, as the header says; in the menus it does not.
        if (Input.GetButtonDown("Cancel") && StateManager.manager.Player != null) SwitchPause();

    }


    public void HideDamageOverlays() {

        OverlayDamageAheadRef.enabled = false;
        OverlayDamageLeftRef.enabled = false;
        OverlayDamageRightRef.enabled = false;
        OverlayDamageBehindRef.enabled = false;
        FullScreenDeathImage.enabled = false;

    }


    /// <summary>
    /// Shows one edge overlay at full alpha and fades it to zero over alphaDuration (1 s).
    /// ResetOverlay then hides it.
    /// </summary>
    public void DisplayDamageAhead() {

        OverlayDamageImage = OverlayDamageAheadRef;
        OverlayDamageImage.enabled = true;
        OverlayDamageImage.GetComponent<CanvasRenderer>().SetAlpha(1);
        OverlayDamageImage.CrossFadeAlpha(0f, alphaDuration, false);

        StartCoroutine(ResetOverlay(alphaDuration)); // hardcoded alpha time

    }

    /// <summary>
    /// Acts on the image OverlayDamageImage refers to when it is started. Alpha goes back to
    /// 1 so the next enable starts opaque. WaitForSeconds uses scaled time, so it does not finish
    /// while paused.
    /// </summary>
    public IEnumerator ResetOverlay(float seconds) {

        Image overlay = OverlayDamageImage;
        yield return new WaitForSeconds(seconds);
        overlay.GetComponent<CanvasRenderer>().SetAlpha(1f);
        overlay.enabled = false;

    }

    public void DisplayDamageBehind() {

        OverlayDamageImage = OverlayDamageBehindRef;
        OverlayDamageImage.enabled = true;
        OverlayDamageImage.GetComponent<CanvasRenderer>().SetAlpha(1);
        OverlayDamageImage.CrossFadeAlpha(0f, alphaDuration, false);

        StartCoroutine(ResetOverlay(alphaDuration));

    }

    public void DisplayDamageRightSide() {

        OverlayDamageImage = OverlayDamageRightRef;
        OverlayDamageImage.enabled = true;
        OverlayDamageImage.GetComponent<CanvasRenderer>().SetAlpha(1);
        OverlayDamageImage.CrossFadeAlpha(0f, alphaDuration, false);

        StartCoroutine(ResetOverlay(alphaDuration));

    }

    public void DisplayDamageLeftSide() {

        OverlayDamageImage = OverlayDamageLeftRef;
        OverlayDamageImage.enabled = true;
        OverlayDamageImage.GetComponent<CanvasRenderer>().SetAlpha(1);
        OverlayDamageImage.CrossFadeAlpha(0f, alphaDuration, false);

        StartCoroutine(ResetOverlay(alphaDuration));

    }

    /// <summary>
    /// The death overlay fades from 0 to 1 over 2 s, and FadeToBlack is invoked at 1 s, halfway
    /// through.
    /// </summary>
    public void DisplayDeathDamageFullScreen() {

        FullScreenDeathImage.GetComponent<CanvasRenderer>().SetAlpha(0f);
        FullScreenDeathImage.enabled = true;
        FullScreenDeathImage.CrossFadeAlpha(1f, 2f, false);

        Invoke("FadeToBlack", 1f);
    }

    public void HideDeathDamageFullScreen() {

        FullScreenDeathImage.GetComponent<CanvasRenderer>().SetAlpha(0f);
        FullScreenDeathImage.enabled = false;

    }

    // 
    // scene navigation turning and moving
    //
    public void Left() {

        // SendMessage finds the receiver by name at run time. Renaming a ButtonPress_* method on
        // CharController breaks its button without a compile error.
        CharController.instance.SendMessage("ButtonPress_Leftward");

    }

    public void Right() {

        CharController.instance.SendMessage("ButtonPress_Rightward");

    }

    public void Back() {

        CharController.instance.SendMessage("ButtonPress_Backward");

    }

    public void Forward() {

        CharController.instance.SendMessage("ButtonPress_Forward");

    }

    public void Magic() {

        CharController.instance.SendMessage("ButtonPress_Magic");

    }

    public void RotateRight() {

        CharController.instance.SendMessage("ButtonPress_RotateRight");

    }

    public void RotateLeft() {

        CharController.instance.SendMessage("ButtonPress_RotateLeft");

    }

    public void ButtonRelease() {

        CharController.instance.SendMessage("ButtonPress_Up");

    }

    //
    // camera pan
    //
    public void ButtonCameraPan() { // on button down call this method

        // Hides the HUD canvas and first-person arms while the look-around canvas is up.
        // magicArmsRef is only touched once oliUnlocked. ButtonCameraPanReturn reverses each step.
        StateManager.manager.SendMessage("ButtonCameraPan");
        CanvasRef.SetActive(false);
        CanvasLookAroundRef.SetActive(true);
        ActionDetector.instance.moonSwordArmsRef.SetActive(false);
        if (ActionDetector.instance.oliUnlocked) ActionDetector.instance.magicArmsRef.SetActive(false);
        ActionDetector.instance.SendMessage("Show_Elf_Actor");


    }

    public void ButtonCameraPanReturn() { // or, on button up call this method

        StateManager.manager.SendMessage("ButtonCameraPanReturn");
        CanvasLookAroundRef.SetActive(false);
        CanvasRef.SetActive(true);
        ActionDetector.instance.moonSwordArmsRef.SetActive(true);
        if (ActionDetector.instance.oliUnlocked) ActionDetector.instance.magicArmsRef.SetActive(true);
        ActionDetector.instance.SendMessage("Hide_Elf_Actor");

    }



    //
    // player attack/action/magic buttons
    //
    public void Action() {

        ActionDetector.instance.SendMessage("ButtonPressed"); // defends (Oli && moonsword)

    }

    public void RearAction() {

        ActionDetector.instance.SendMessage("RearButtonPressed");

    }

    #region PAUSE
    //
    // pause
    //
    public void SwitchPause() {

        // Pausing sets Time.timeScale to 0, which also halts WaitForSeconds, Invoke and
        // CrossFadeAlpha until resume. Overlays are hidden so none stay frozen on screen.
        if (isPaused == true) {

            isPaused = false; // switch it back - allow it to be paused by keyboard
            PauseGame(false);
            QuitWarnPanel.SetActive(false);
            isWarned = false;
                
        }
        else {

            isPaused = true;
            PauseGame(true);
            HideDamageOverlays();
        }

		// The player camera and main GUI are off exactly while the pause panel is on.
		Camera_PlayerViewRef.GetComponent<Camera> ().enabled = !isPaused;
		MainGUI.SetActive (!isPaused);
		PausePanel.SetActive (isPaused);

	}

    void PauseGame(bool state) {

        if (state) {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    
    }

    /// <summary>
    /// Opens the warning only once, until QuitGame, ContinueGame or a resume clears isWarned.
    /// </summary>
    public void QuitWarning() { // set to isWarned = true
        if (isWarned == false) {
            isWarned = true;
            QuitWarnPanel.SetActive(true);       
        }
    }

    public void QuitGame() {

        PausePanel.SetActive(false);
        QuitWarnPanel.SetActive(false);
        isWarned = false; // set this back to original value
        // QuitAfterSeconds waits in scaled time, so at timeScale 0 the quit message would never be
        // sent.
        PauseGame(false); // early - otherwise delay
        MainGUI.SetActive(true);

		Camera_PlayerViewRef.GetComponent<Camera> ().enabled = true;

        isPaused = false;
        ActionDetector.instance.isWarned = false; // if pressed quit when ask yourself are you sure screen was switched on
        // The 1 s wait runs alongside the fade started just below, so the quit message goes out
        // while the fade plays.
        StartCoroutine(QuitAfterSeconds(1f));
        FadeToBlack();

    }

    public IEnumerator QuitAfterSeconds(float seconds) {

        yield return new WaitForSeconds(seconds);
        StateManager.manager.SendMessage("QuitGame");

    }

    /// <summary>
    /// Relies on isPaused being true. SwitchPause toggles, so calling this while unpaused would
    /// pause the game.
    /// </summary>
    public void ContinueGame() { // or current state - switch back to last level/state

        QuitWarnPanel.SetActive (false);
        isWarned = false;
        SwitchPause ();
            
    }

    public void HideTheCanvas() {

        // The CanvasGroup hides the whole canvas and stops it taking touches while leaving it
        // active, unlike SetActive.
        CanvasRef.GetComponent<CanvasGroup>().alpha = 0f;
        CanvasRef.GetComponent<CanvasGroup>().interactable = false;
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = false;


    }

    public void ShowTheCanvas() {

        CanvasRef.GetComponent<CanvasGroup>().alpha = 1;
        CanvasRef.GetComponent<CanvasGroup>().interactable = true;
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = true;

    }
    #endregion // screen must not be covered in order for menu to work

    #region TRANSITIONS
    //
    //
    // level transitions
    //

    public bool isFaded;

    public void FadeToBlack() {

        // r, g and b are ints, so Color gets exactly 0 or 1 per channel.
        r = 0;
        g = 0;
        b = 0;
        Overlay_ImageRef.GetComponent<Image>().color = new Color(r, g, b, 1); // black
        // isFaded tracks the last trigger sent, not whether the animation has finished.
        levelFader.GetComponent<Animator>().SetTrigger("FadeOut");
        isFaded = true;

    }

    public void FadeToWhite() {

        r = 1;
        g = 1;
        b = 1;
        Overlay_ImageRef.GetComponent<Image>().color = new Color(r, g, b, 1); // white
        levelFader.GetComponent<Animator>().SetTrigger("FadeOut");
        isFaded = true;

    }

    public void FadeFromBlack() {

        r = 0;
        g = 0;
        b = 0;
        Overlay_ImageRef.GetComponent<Image>().color = new Color(r, g, b, 1); // black
        levelFader.GetComponent<Animator>().SetTrigger("FadeIn");
        isFaded = false;
    }

    public void FadeFromWhite() {

        r = 1;
        g = 1;
        b = 1;
        Overlay_ImageRef.GetComponent<Image>().color = new Color(r, g, b, 1); // white
        levelFader.GetComponent<Animator>().SetTrigger("FadeIn");
        isFaded = false;
    }

    public IEnumerator FadeImageOverlayDeathRoutine() {

        // Alpha climbs by frame time, about 1 s from clear to black. With timeScale at 0 it does
        // not advance.
        for (float i = 0f; i <= 1f; i += Time.deltaTime) {
            // set color with i as alpha
            Overlay_ImageRef.GetComponent<Image>().color = new Color(0, 0, 0, i); // black
            yield return null;
        }   

    } 

    public void SetImageOverlayAsTransparent() {

        Overlay_ImageRef.GetComponent<Image>().color = new Color(0, 0, 0, 0); // transparent

    }

    #endregion

    #region Key

    public void ShowTheKey() {

        // key
        keyImageRef.enabled = true;

    }

    public void HideTheKey() {

        // key
        keyImageRef.enabled = false;

    }

    #endregion

}
