/*
 * Shows a level-map canvas, slides an elf icon from the previous level's button to the current
 * one, and then, after a fixed delay, hands control back to StateManager to load the next level.
 * Awake finds the icon among the children, and Start maps the current level name to positionNumber
 * and starts the load timer. On the first Update that has an icon, SetBooleans shows the unlocked
 * buttons and sets the start and end points. In that same frame the flags hasPosition and
 * elfMoving trigger the walk sound and the MoveElfIcon coroutine. The load timer runs on its own
 * and does not wait for the icon to arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelShow_Canvas_Manager : MonoBehaviour
{
    public GameObject Elf_IconRef;
    public RectTransform Elf_IconRect;
    /// <summary>
    /// Indexed by level number: slot 0 is the start, and slots 1–25 match the positions set by
    /// GetPositionNumber. highestLevelNumberAsInt must not exceed this array's length.
    /// </summary>
    public LevelButtonGroup[] LevelGroup = new LevelButtonGroup[26];

    public AudioSource audioSource;
    public AudioClip audioWalkClip;
    public AudioClip audioArrival;
    
    public int highestLevelNumberAsInt;
    /// <summary>
    /// DoOnce guards the one-time setup in Update, and DoOnceAgain guards the single load request
    /// in WaitThenLoad.
    /// </summary>
    private bool DoOnce = true;
    private bool DoOnceAgain = true;

    public float sceneTime = 2f;
    public string GameNameRef;
    public int positionNumber;
    public int nextLevelNumber;

    //Movement of Elf Icon
    public Vector2 startPosition;
    public Vector2 endPosition;
    public Animation ElfIconAnim;
    /// <summary>
    /// hasPosition is set by GetElfIcon_Position and is consumed by Update to start the walk.
    /// elfMoving lets the coroutine start only once.
    /// </summary>
    bool hasPosition;
    bool elfMoving;

    void Awake()
    {
        // The result includes this object's own transform, and if several objects are named
        // "Elf_Icon", the last one found wins. If none matches, Update never moves anything.
        Transform[] transforms = GetComponentsInChildren<Transform>();
        foreach (Transform transform in transforms)
        {
            if (transform.gameObject.name == "Elf_Icon")
            {
                Elf_IconRef = transform.gameObject;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        GameNameRef = StateManager.manager.gameRef.Level.name;
        GetPositionNumber();
        audioSource = GetComponent<AudioSource>();
        

        // In the editor, nextLevelNumber is set later in SetBooleans and the fade is skipped.
        if (!Application.isEditor)
        {
            //set next levelnumber from StateManager
            nextLevelNumber = StateManager.manager.nextLevelNumber;
            UIButtonListeners.instance.FadeFromWhite();
        }

        StartCoroutine(WaitThenLoad(sceneTime));
    }

    // Update is called once per frame
    void Update()
    {
        //Move the Elf_Icon
        if (Elf_IconRef != null)
        {
            // Component lookup and button setup wait until the first frame that has an icon, so
            // SetBooleans runs exactly once.
            if (DoOnce)
            {
                DoOnce = false;
                Elf_IconRect = Elf_IconRef.GetComponent<RectTransform>();
                ElfIconAnim = Elf_IconRef.GetComponent<Animation>();
                SetBooleans();
            }

            // Because SetBooleans has just set hasPosition, the sound and the move both start in
            // the same first frame.
            if (hasPosition)
            {
                hasPosition = false;
                elfMoving = true;
                if (audioSource != null)
                {
                    audioSource.PlayOneShot(audioWalkClip);
                }
            }
            if (elfMoving)
            {
                elfMoving = false;
                StartCoroutine(MoveElfIcon(Elf_IconRect, startPosition, endPosition, 1f));
            }
        }
        
    }

    public IEnumerator MoveElfIcon(RectTransform objectToMove, Vector2 start, Vector2 end, float seconds)
    {

        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            // SmoothStep eases the motion at both ends. With seconds = 1 and 0.25 s elapsed, t =
            // 3(0.25)² − 2(0.25)³ ≈ 0.156, so the icon is about 16% of the way along.
            objectToMove.anchoredPosition = Vector2.Lerp(start, end, Mathf.SmoothStep(0f, 1, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The loop stops before t reaches 1, so the icon is snapped exactly onto the target.
        objectToMove.anchoredPosition = end;
        // The target button appears on arrival even when it lies past the unlocked range. For
        // example, with the editor value of 10 and positionNumber 10, buttons 0–9 are already
        // visible and button 10 appears now.
        LevelGroup[positionNumber].LevelButton.SetActive(true);
        audioSource.PlayOneShot(audioArrival);
        ElfIconAnim.Play();
        elfMoving = false;
    }

    public void GetElfIcon_Position(int levelNumber)
    {
        // The icon walks from the previous button to this one. For example, levelNumber 3 moves it
        // from button 2 to button 3.
        endPosition = LevelGroup[levelNumber].LevelButton.GetComponent<RectTransform>().anchoredPosition;
        startPosition = LevelGroup[levelNumber - 1].LevelButton.GetComponent<RectTransform>().anchoredPosition;
        hasPosition = true;
    }

    public IEnumerator WaitThenLoad(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (DoOnceAgain)
        {
            DoOnceAgain = false;
            StateManager.manager.EnableCanvasButtons();
            UIButtonListeners.instance.LevelShowRef.SetActive(false);
            // This sends StateManager's own nextLevelNumber, not this component's field.
            StateManager.manager.SendMessage("LoadLevel", StateManager.manager.nextLevelNumber);           
        }        
    }


    public void SetBooleans()
    {

        if (Application.isEditor)
        {
            //CurrentLevel
            highestLevelNumberAsInt = 10;
            // The editor uses a fixed unlocked count of 10 and treats the current position as the
            // next level.
            nextLevelNumber = positionNumber;
            GetElfIcon_Position(nextLevelNumber);

            for (int i = 0; i < LevelGroup.Length; i++)
            {
                LevelGroup[i].LevelButton.SetActive(false);
            }

            for (int i = 0; i < highestLevelNumberAsInt; i++)
            {
                LevelGroup[i].LevelButton.SetActive(true);
            }

            // Button 0 is forced on, so the start stays visible even when the unlocked count is 0.
            LevelGroup[0].LevelButton.SetActive(true);

        }
        else
        {
            //set highest achieved level from state manager
            highestLevelNumberAsInt = int.Parse(StateManager.manager.gameRef.Level.highestLevelNumber);
                       
            GetElfIcon_Position(positionNumber);          

            for (int i = 0; i < LevelGroup.Length; i++)
            {
                LevelGroup[i].LevelButton.SetActive(false);
            }

            for (int i = 0; i < highestLevelNumberAsInt; i++)
            {
                LevelGroup[i].LevelButton.SetActive(true);
            }

            LevelGroup[0].LevelButton.SetActive(true);
           
        }
    }

    public void GetPositionNumber()
    {
        // The names must match exactly. Both "SetUpState" and scene 1 map to 1, and any other name
        // leaves positionNumber at its prior value.
        if (GameNameRef == "SetUpState") { positionNumber = 1; }
        if (GameNameRef == "PlayStateScene1") { positionNumber = 1; }
        if (GameNameRef == "PlayStateScene2") { positionNumber = 2;  }
        if (GameNameRef == "PlayStateScene3") { positionNumber = 3; }
        if (GameNameRef == "PlayStateScene4") { positionNumber = 4; }
        if (GameNameRef == "PlayStateScene5") { positionNumber = 5; }
        if (GameNameRef == "PlayStateScene6") { positionNumber = 6; }
        if (GameNameRef == "PlayStateScene7") { positionNumber = 7; }
        if (GameNameRef == "PlayStateScene8") { positionNumber = 8; }
        if (GameNameRef == "PlayStateScene9") { positionNumber = 9; }
        if (GameNameRef == "PlayStateScene10") { positionNumber = 10; }

        if (GameNameRef == "PlayStateScene11") { positionNumber = 11; }
        if (GameNameRef == "PlayStateScene12") { positionNumber = 12; }
        if (GameNameRef == "PlayStateScene13") { positionNumber = 13; }
        if (GameNameRef == "PlayStateScene14") { positionNumber = 14; }
        if (GameNameRef == "PlayStateScene15") { positionNumber = 15; }
        if (GameNameRef == "PlayStateScene16") { positionNumber = 16; }
        if (GameNameRef == "PlayStateScene17") { positionNumber = 17; }
        if (GameNameRef == "PlayStateScene18") { positionNumber = 18; }
        if (GameNameRef == "PlayStateScene19") { positionNumber = 19; }
        if (GameNameRef == "PlayStateScene20") { positionNumber = 20; }

        if (GameNameRef == "PlayStateScene21") { positionNumber = 21; }
        if (GameNameRef == "PlayStateScene22") { positionNumber = 22; }
        if (GameNameRef == "PlayStateScene23") { positionNumber = 23; }
        if (GameNameRef == "PlayStateScene24") { positionNumber = 24; }
        if (GameNameRef == "PlayStateScene25") { positionNumber = 25; }
       
    }

}
