using UnityEngine;

/// <summary>
/// Sits on the Player. Each physics step it looks one tile ahead and one tile behind for the tagged
/// objects the action buttons work on, shows the action buttons in place of the forward/backward
/// buttons while one is there, and turns a press into isActivated (or isRearActivated) for that
/// object's controller. It also holds what the trigger zones hand it, and the player's cameras,
/// arms, elf actor and key.
/// </summary>
public class ActionDetector : MonoBehaviour
{
    // make the action detector available to the triggers, doors and HUD
    public static ActionDetector instance;

    // ____ACTION STATE____
    public bool isInPosition; // set by the trigger zones while the player stands where their object is worked from
    /// <summary>
    /// A press waiting for the object ahead. The controller that acts clears it; it is also dropped
    /// as soon as nothing is ahead, so a press never carries over to the next object.
    /// </summary>
    public bool isActivated;
    public bool isRearActivated; // the same for the stair behind
    public bool isFacingObject; // something the action button works on is ahead
    public bool isRearFacingObject; // a stair is behind, for the rear action button
    public bool PressableButton = true; // cleared by MoonSword_Control for the length of a swing
    public bool keysEnabled = true; // cleared with CharController's by StateManager.DisableCanvasButtons
    public bool isWarned; // the quit warning flag, reset by UIButtonListeners.QuitGame
    public bool oliUnlocked; // Oli is out of the cage, so the magic arms are shown
    bool hasKey; // the elf carries a key (the HUD key image shows it)

    // ____DETECTION____ refreshed every physics step from what is ahead and behind
    public bool isDetectingAStair;
    public bool isDetectingAStairBehind;
    public bool isDetectingAPotion;
    public bool isDetectingASwitch;
    public bool isDetectingANote; // read by Object_Spawner; a note needs no press
    public bool isDetectingAMonster;
    public bool isDetectingHagsElevatorSwitch;
    public GameObject currentEnemy; // the monster ahead, for MoonSword_Control

    // ____HANDED OVER BY THE TRIGGER ZONES____ each zone sets its ref while the player stands in it
    public GameObject castleChestRef;
    public GameObject crystalBallRef;
    public GameObject dungeonSwitchRef; // the portcullis of a wall switch
    public GameObject eventSwitchRef;
    public GameObject leverSwitchRef; // the prison doors of a lever
    public GameObject elevatorDoorRef; // the lift, for its door and its switches
    public GameObject shipRef;

    // ____PLAYER PARTS____ children of the Player, found by name in Awake
    public GameObject Camera_PlayerView;
    public GameObject Camera_RotatingVersion;
    public GameObject moonSwordArmsRef;
    public GameObject magicArmsRef;
    public GameObject oliCHAR;
    public GameObject elfActorGO;

    // ____HUD BUTTONS____ taken from UIButtonListeners, since the HUD is not part of the player
    public GameObject actionButton;
    public GameObject forwardButton;
    GameObject rearActionButton;
    GameObject backwardButton;

    // one tile: the rays reach the centre of the neighbouring tile
    public float detectionDistance = 1f;
    GameObject facedObject;

    private string stairTag = "Stair";
    private string potionTag = "Potion";
    private string switchTag = "Switch";
    private string noteTag = "Note";
    private string enemyTag = "Enemy";
    private string hagsElevatorSwitchTag = "HagsElevatorSwitch";
    private string doorTag = "Door";
    private string keyDoorTag = "KeyDoor";
    private string chestTag = "Chest";
    private string crystalBallTag = "Crystalball";
    private string leverTag = "Lever";
    private string elevatorDoorTag = "ElevatorDoor";
    private string elevatorSwitchTag = "ElevatorSwitch";
    private string oliCageTag = "OliCage";
    private string shipTag = "Ship";
    private string paintingTag = "Painting";

    // everything the action button works on; a note is detected but needs no press
    string[] actionTags;

    void Awake()
    {
        // Last Awake wins, like CharController: the newest player is the one everything talks to.
        instance = this;

        actionTags = new string[] { stairTag, potionTag, switchTag, enemyTag, hagsElevatorSwitchTag, doorTag, keyDoorTag,
            chestTag, crystalBallTag, leverTag, elevatorDoorTag, elevatorSwitchTag, oliCageTag, shipTag, paintingTag };

        // Found here rather than in Start: StateManager takes the cameras straight after it
        // instantiates the player. Inactive children count too, as the elf actor starts hidden.
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            switch (child.gameObject.name)
            {
                case "Camera_PlayerView":
                    Camera_PlayerView = child.gameObject;
                    break;
                case "Camera_RotatingVersion":
                    Camera_RotatingVersion = child.gameObject;
                    break;
                case "MoonSword_Arms":
                    moonSwordArmsRef = child.gameObject;
                    break;
                case "Magic_Arms":
                    magicArmsRef = child.gameObject;
                    break;
                case "CHAR_Oli":
                    oliCHAR = child.gameObject;
                    break;
                case "Elf_Actor":
                    elfActorGO = child.gameObject;
                    break;
            }
        }
    }

    void Update()
    {
        if (keysEnabled)
        {
            // f works the action ahead, r the one behind, like the two HUD action buttons
            if (Input.GetKeyDown("f"))
            {
                ButtonPressed();
            }
            if (Input.GetKeyDown("r"))
            {
                RearButtonPressed();
            }
        }

        if (!isFacingObject)
        {
            isActivated = false;
        }
        if (!isRearFacingObject)
        {
            isRearActivated = false;
        }

        ShowActionButtons();
    }

    void FixedUpdate()
    {
        facedObject = LookAlong(transform.forward);

        isDetectingAStair = Is(facedObject, stairTag);
        isDetectingAPotion = Is(facedObject, potionTag);
        isDetectingASwitch = Is(facedObject, switchTag);
        isDetectingANote = Is(facedObject, noteTag);
        isDetectingHagsElevatorSwitch = Is(facedObject, hagsElevatorSwitchTag);
        isDetectingAMonster = Is(facedObject, enemyTag);
        currentEnemy = isDetectingAMonster ? facedObject : null;

        isFacingObject = false;
        foreach (string actionTag in actionTags)
        {
            if (Is(facedObject, actionTag))
            {
                isFacingObject = true;
            }
        }

        // Only stairs are worked from behind.
        isDetectingAStairBehind = Is(LookAlong(-transform.forward), stairTag);
        isRearFacingObject = isDetectingAStairBehind;
    }

    /// <summary>
    /// Returns the nearest object within detectionDistance along direction. Trigger zones without a
    /// detected tag (pressure pads, monster radars) are looked through, so they never hide what
    /// stands behind them.
    /// </summary>
    GameObject LookAlong(Vector3 direction)
    {
        Vector3 origin = transform.position;
        float distanceLeft = detectionDistance;
        RaycastHit hit;
        while (Physics.Raycast(origin, direction, out hit, distanceLeft))
        {
            GameObject hitObject = hit.collider.gameObject;
            if (!hit.collider.isTrigger || Is(hitObject, noteTag))
            {
                return hitObject;
            }
            foreach (string actionTag in actionTags)
            {
                if (Is(hitObject, actionTag))
                {
                    return hitObject;
                }
            }
            // A ray that starts inside a collider does not hit it, so stepping just past the entry
            // point goes on beyond this trigger.
            distanceLeft -= hit.distance + 0.01f;
            origin = hit.point + direction * 0.01f;
        }
        return null;
    }

    bool Is(GameObject go, string tag)
    {
        return go != null && go.CompareTag(tag);
    }

    /// <summary>
    /// The action button shows instead of the forward button while something to work on is ahead,
    /// and the rear one instead of the backward button; they are left alone while StairControl
    /// shows its monster icon in their place.
    /// </summary>
    void ShowActionButtons()
    {
        if (UIButtonListeners.instance == null)
        {
            return;
        }
        if (actionButton == null)
        {
            actionButton = UIButtonListeners.instance.ButtonActionGO;
            forwardButton = UIButtonListeners.instance.ButtonForwardGO;
            rearActionButton = UIButtonListeners.instance.ButtonRearActionGO;
            backwardButton = UIButtonListeners.instance.ButtonBackwardGO;
        }
        if (actionButton != null && !UIButtonListeners.instance.ButtonMonsterGO.activeSelf)
        {
            actionButton.SetActive(isFacingObject);
            forwardButton.SetActive(!isFacingObject);
        }
        if (rearActionButton != null && !UIButtonListeners.instance.ButtonMonsterRearGO.activeSelf)
        {
            rearActionButton.SetActive(isRearFacingObject);
            backwardButton.SetActive(!isRearFacingObject);
        }
    }

    /// <summary>
    /// The action button (UIButtonListeners.Action). Monsters, pressure-pad doors and potions only
    /// need facing: their controllers poll isActivated and check their own pads. Key doors, Oli's
    /// cage and paintings are worked directly. Everything else is worked from the trigger zone in
    /// front of it, so it needs isInPosition and goes through the reference that zone handed over.
    /// </summary>
    void ButtonPressed()
    {
        if (!PressableButton || !isFacingObject)
        {
            return;
        }

        if (isDetectingAMonster)
        {
            isActivated = true;
            // Swings the moon sword; with no sword the press is left for FightingStick_Offset.
            if (moonSwordArmsRef != null)
            {
                moonSwordArmsRef.BroadcastMessage("SwingAway", SendMessageOptions.DontRequireReceiver);
            }
            return;
        }

        if (Is(facedObject, doorTag) || isDetectingAPotion)
        {
            isActivated = true;
            return;
        }

        if (Is(facedObject, keyDoorTag))
        {
            isActivated = true;
            DungeonDoor_Lock_Control keyDoor = facedObject.GetComponent<DungeonDoor_Lock_Control>();
            // The key is used up by the door it opens.
            if (hasKey)
            {
                keyDoor.OpenTheDoor();
                DropTheKey();
            }
            else
            {
                keyDoor.DoorLockFail();
                isActivated = false;
            }
            return;
        }

        if (Is(facedObject, oliCageTag))
        {
            isActivated = true;
            facedObject.GetComponent<OliCageControl>().OpenTheCage();
            return;
        }

        if (Is(facedObject, paintingTag))
        {
            isActivated = true;
            facedObject.GetComponent<PaintingControl>().RotatePainting();
            return;
        }

        if (!isInPosition)
        {
            return;
        }
        isActivated = true;

        // A stair is left to StairControl, which moves the player when it sees isActivated.
        if (Is(facedObject, chestTag) && castleChestRef != null)
        {
            castleChestRef.GetComponent<ChestControl>().OpenChest();
        }
        if (Is(facedObject, crystalBallTag) && crystalBallRef != null)
        {
            crystalBallRef.GetComponent<CrystalBall_Control>().ActivateCrystalBall();
        }
        if (isDetectingASwitch && dungeonSwitchRef != null)
        {
            Portcullis_DoorControl portcullis = dungeonSwitchRef.GetComponent<Portcullis_DoorControl>();
            if (portcullis.doorOpen)
            {
                portcullis.ClosePortcullisDoor();
            }
            else
            {
                portcullis.OpenPortcullisDoor();
            }
        }
        if (Is(facedObject, leverTag) && leverSwitchRef != null)
        {
            PrisonDoorControl prisonDoors = leverSwitchRef.GetComponent<PrisonDoorControl>();
            if (prisonDoors.doorOpen)
            {
                prisonDoors.ClosePrisonDoor();
            }
            else
            {
                prisonDoors.OpenPrisonDoor();
            }
        }
        if (elevatorDoorRef != null)
        {
            // The lift is either a switch-driven one (Elevator_Control_Plus) or the hag's
            // (Hags_Elevator_Control); both take the same messages.
            if (Is(facedObject, elevatorDoorTag))
            {
                elevatorDoorRef.SendMessage("OpenElevatorDoor", SendMessageOptions.DontRequireReceiver);
            }
            if (Is(facedObject, elevatorSwitchTag))
            {
                elevatorDoorRef.SendMessage("OpenElevatorSwitch", SendMessageOptions.DontRequireReceiver);
            }
            if (isDetectingHagsElevatorSwitch)
            {
                elevatorDoorRef.SendMessage("MoveToFirstFloor", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Is(facedObject, shipTag) && shipRef != null)
        {
            shipRef.GetComponent<ShipControl>().activateShip();
        }
    }

    /// <summary>
    /// The rear action button (UIButtonListeners.RearAction): takes the stair behind, which
    /// StairControl does once isRearActivated is set.
    /// </summary>
    void RearButtonPressed()
    {
        if (PressableButton && isDetectingAStairBehind && isInPosition)
        {
            isRearActivated = true;
        }
    }

    #region Arms, Elf Actor and Key
    public void ShowMagicArms()
    {
        magicArmsRef.SetActive(true);
    }

    public void HideMagicArms()
    {
        magicArmsRef.SetActive(false);
    }

    // StairControl puts the arms away for a stair move and returns them after it
    void PutAwayArms()
    {
        moonSwordArmsRef.SetActive(false);
        magicArmsRef.SetActive(false);
    }

    void ReturnArms()
    {
        moonSwordArmsRef.SetActive(true);
        if (oliUnlocked)
        {
            magicArmsRef.SetActive(true);
        }
    }

    // sent by OliCageControl when the freed Oli jumps to the player
    void ActivateMagicArms()
    {
        StateManager.manager.AddOli();
    }

    // the elf in full, seen by the look-around camera and the cutscenes
    void Show_Elf_Actor()
    {
        elfActorGO.SetActive(true);
    }

    void Hide_Elf_Actor()
    {
        elfActorGO.SetActive(false);
    }

    // sent by Key_Manager when the player walks into a key
    void CollectKey()
    {
        hasKey = true;
        UIButtonListeners.instance.ShowTheKey();
    }

    // sent by the portal doors at the end of a level, and used when a key door opens
    void DropTheKey()
    {
        hasKey = false;
        UIButtonListeners.instance.HideTheKey();
    }
    #endregion Arms, Elf Actor and Key
}
