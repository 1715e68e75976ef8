/*
 * Moves the player up or down a stair. Each physics step, two rays cast from a low point and a
 * high point in opposite directions. They set whether the player stands at the bottom or top, and
 * whether a monster blocks the way. Update reads ActionDetector's front or rear activation flags,
 * picks the opposite end as ActualDestination, plays a sound and hands the move to CharController.
 * MovePlayer disables the HUD buttons, and ResetStairsAfterTime puts the arms away and restores
 * everything after the same number of seconds. If a monster blocks the stair, a coroutine swaps
 * the action buttons for a monster icon until it leaves.
 */
using Assets.Code.States;
using System.Collections;
using UnityEngine;

public class StairControl : MonoBehaviour

{
    public AudioClip sound;
    public AudioClip sound2;
    public GameObject PlayerRef;
    public GameObject TopDestinationRef;
    public GameObject BottomDestinationRef;
    public GameObject ActualDestination;
    public LayerMask Layer;
    public bool isLongStairs;
    /// <summary>
    /// Shared by both monster-icon coroutines, so only one icon shows at a time. Each coroutine
    /// clears it when it ends.
    /// </summary>
    bool doOnce;
    public bool isMoving = false;
    /// <summary>
    /// Used both as the move duration and as the reset wait, so the buttons return when the move
    /// should be done.
    /// </summary>
    public int seconds = 2;
    public bool monsterIsInTheWay = false;
    public bool monsterWasInTheWay = false;
    public bool playerIsAtTheTop = false;
    public bool playerIsAtTheBottom = false;
    Vector3 LowerRay_Origin;
    Vector3 UpperRay_Origin;
    string playerTag = "Player";
    string enemyTag = "Enemy";
    float rayCastDist = 1.5f;

    /// <summary>
    /// Looks up the AudioSource on every access.
    /// </summary>
    AudioSource source => GetComponent<AudioSource>();

    void Start()
    {
        source.clip = sound;
        source.playOnAwake = false;
        // Both child objects must exist under these names; their positions are the move targets.
        TopDestinationRef = transform.Find("TopDestination").gameObject;
        BottomDestinationRef = transform.Find("BottomDestination").gameObject;

        // Ray origins are fixed in world space here, so moving the stair after Start leaves them
        // where they were.
        UpperRay_Origin = transform.TransformPoint(0, 1.5f, 0);

        if (isLongStairs == true)
        {
            // Long stairs start the lower ray one unit further along local -x.
            LowerRay_Origin = transform.TransformPoint(-1, 0.5f, 0);
        }
        else
        {
            LowerRay_Origin = transform.TransformPoint(0, 0.5f, 0);
        }
    }

    void Update()
    {
        // Front check: a monster blocks the stair, the player faces a stair, and no move or icon
        // is running.
        if (monsterIsInTheWay
          && ActionDetector.instance.isDetectingAStair
          && ActionDetector.instance.isFacingObject
          && !isMoving
          && doOnce == false)
        {
            if (playerIsAtTheTop == true || playerIsAtTheBottom == true)
            {
                doOnce = true;
                StartCoroutine(ShowMonsterIcon());
            }
        }

        // Clearing isActivated consumes the press so the move starts only once. These branches
        // don't test monsterIsInTheWay; while the icon shows, the action and forward buttons are
        // hidden instead.
        if (playerIsAtTheTop == true && ActionDetector.instance.isActivated && ActionDetector.instance.isDetectingAStair)
        {
            ActualDestination = BottomDestinationRef;
            ActionDetector.instance.isActivated = false;
            source.clip = sound2;
            source.PlayOneShot(sound2);
            MovePlayer();
        }

        // Going up also needs CharController's obstructionBelow to be true.
        if (playerIsAtTheBottom == true && ActionDetector.instance.isActivated && ActionDetector.instance.isDetectingAStair && PlayerRef.GetComponent<CharController>().obstructionBelow == true)
        {
            ActualDestination = TopDestinationRef;
            ActionDetector.instance.isActivated = false;
            source.clip = sound;
            source.PlayOneShot(sound);
            MovePlayer();
        }

        if (monsterIsInTheWay
          && ActionDetector.instance.isDetectingAStairBehind
          && ActionDetector.instance.isRearFacingObject
          && !isMoving
          && doOnce == false)
        {
            if (playerIsAtTheTop == true || playerIsAtTheBottom == true)
            {
                doOnce = true;
                StartCoroutine(ShowMonsterIconRear());
            }
        }

        // The rear variants mirror the front ones, using the rear activation and detection flags.
        if (playerIsAtTheTop == true && ActionDetector.instance.isRearActivated && ActionDetector.instance.isDetectingAStairBehind)
        {
            ActualDestination = BottomDestinationRef;
            ActionDetector.instance.isRearActivated = false;
            source.clip = sound2;
            source.PlayOneShot(sound2);
            MovePlayer();
        }

        if (playerIsAtTheBottom == true && ActionDetector.instance.isRearActivated && ActionDetector.instance.isDetectingAStairBehind && PlayerRef.GetComponent<CharController>().obstructionBelow == true)
        {
            ActualDestination = TopDestinationRef;
            ActionDetector.instance.isRearActivated = false;
            source.clip = sound;
            source.PlayOneShot(sound);
            MovePlayer();
        }
    }

    void OnTriggerEnter()
    {
    }

    void OnTriggerExit()
    {
    }

    public IEnumerator ShowMonsterIcon()
    {
        UIButtonListeners.instance.ButtonMonsterGO.SetActive(true);
        UIButtonListeners.instance.ButtonActionGO.SetActive(false);
        UIButtonListeners.instance.ButtonForwardGO.SetActive(false);
        // Waits until the monster is gone or no stair is detected ahead; the rear version waits
        // only for the monster.
        yield return new WaitUntil(() => monsterIsInTheWay == false || ActionDetector.instance.isDetectingAStair == false);
        {
            UIButtonListeners.instance.ButtonMonsterGO.SetActive(false);
            UIButtonListeners.instance.ButtonActionGO.SetActive(true);
            UIButtonListeners.instance.ButtonForwardGO.SetActive(true);
            doOnce = false;
        }
    }

    public IEnumerator ShowMonsterIconRear()
    {
        UIButtonListeners.instance.ButtonMonsterRearGO.SetActive(true);
        UIButtonListeners.instance.ButtonRearActionGO.SetActive(false);
        UIButtonListeners.instance.ButtonBackwardGO.SetActive(false);
        yield return new WaitUntil(() => monsterIsInTheWay == false);
        {
            UIButtonListeners.instance.ButtonMonsterRearGO.SetActive(false);
            UIButtonListeners.instance.ButtonRearActionGO.SetActive(true);
            UIButtonListeners.instance.ButtonBackwardGO.SetActive(true);
            doOnce = false;
        }
    }

    void MovePlayer()
    {
        // isMoving blocks new monster icons until ResetStairsAfterTime clears it.
        isMoving = true;
        StateManager.manager.DisableCanvasButtons();
        ActionDetector.instance.isInPosition = true;
        PlayerRef.GetComponent<CharController>().MoveUpStairs(PlayerRef, ActualDestination.transform.position, seconds);
        StartCoroutine(ResetStairsAfterTime(seconds));
    }

    IEnumerator MovePlayerUpstairs(Vector3 destination, float seconds)
    {
        float elapsedTime = 0;
        Vector3 startingPos = PlayerRef.transform.position;
        // SmoothStep eases the lerp. For example, with seconds 2 and 0.5 elapsed, the fraction
        // 0.25 becomes about 0.156. Gravity is off during the move, and the player is snapped to
        // destination at the end.
        while (elapsedTime < seconds)
        {
            PlayerRef.transform.position = Vector3.Lerp(startingPos, destination, Mathf.SmoothStep(0f, 1f, elapsedTime / seconds));
            elapsedTime += Time.deltaTime;
            CharController.instance.playerGravity = false;
            yield return new WaitForEndOfFrame();
        }
        PlayerRef.transform.position = destination;
        CharController.instance.playerGravity = true;
    }

    /// <summary>
    /// Runs the given enumerators one after another in a single coroutine, passing each yielded
    /// value through.
    /// </summary>
    public static IEnumerator Sequence(params IEnumerator[] sequence)
    {
        for (int i = 0; i < sequence.Length; i++)
        {
            while (sequence[i].MoveNext())
                yield return sequence[i].Current;
        }
    }

    /// <summary>
    /// Puts the arms away, waits the move time, then returns them, clears isInPosition and
    /// isMoving, and enables the HUD buttons.
    /// </summary>
    IEnumerator ResetStairsAfterTime(float time)
    {
        ActionDetector.instance.SendMessage("PutAwayArms");
        yield return new WaitForSeconds(time);
        ActionDetector.instance.SendMessage("ReturnArms");
        ActionDetector.instance.isInPosition = false;
        isMoving = false;
        StateManager.manager.EnableCanvasButtons();
    }

    void FixedUpdate()
    {
        Debug.DrawRay(LowerRay_Origin, -transform.right, Color.green, 1.0f);
        RaycastHit lowerHit;
        // The lower ray runs 1.5 units along -right on Layer. Hitting the player marks the bottom
        // and clears the top.
        if (Physics.Raycast(LowerRay_Origin, -transform.right, out lowerHit, rayCastDist, Layer))
        {
            if (lowerHit.collider.CompareTag(enemyTag))
            {
                monsterIsInTheWay = true;
            }
            if (lowerHit.collider.CompareTag(playerTag))
            {
                playerIsAtTheBottom = true;
                playerIsAtTheTop = false;
                PlayerRef = lowerHit.transform.gameObject;
            }
        }
        else
        {
            // A lower miss clears both the monster and the bottom flag. A lower hit on any other
            // tag leaves them as they were.
            monsterIsInTheWay = false;
            playerIsAtTheBottom = false;
        }

        Debug.DrawRay(UpperRay_Origin, transform.right, Color.red, 1.0f);
        RaycastHit upperHit;
        // The upper ray runs the other way, along +right from the high origin. Hitting the player
        // marks the top and clears the bottom.
        if (Physics.Raycast(UpperRay_Origin, transform.right, out upperHit, rayCastDist, Layer))
        {
            if (upperHit.collider.CompareTag(enemyTag))
            {
                monsterIsInTheWay = true;
            }
            if (upperHit.collider.CompareTag(playerTag))
            {
                playerIsAtTheTop = true;
                playerIsAtTheBottom = false;
                PlayerRef = upperHit.transform.gameObject;
            }
        }
        else
        {
            // A miss here keeps a monster that the lower ray saw.
            monsterIsInTheWay = lowerHit.collider != null && lowerHit.collider.CompareTag(enemyTag);
            playerIsAtTheTop = false;
        }
    }
}
