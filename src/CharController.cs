using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Steps one tile per press along its own facing, gated by short tag-checked raycasts and by
/// monster distance; falling and fall damage take over whenever nothing is found below.
/// </summary>
public class CharController : MonoBehaviour
{
    // ____PUBLIC VARIABLES____
    // make charController available to ally char class
    public static CharController instance;

    public string targetIdentity; // the name of the monster that is being identified

    /// <summary>
    /// Only refreshed while the matching monster ray hits an "Enemy"; once the ray misses, the last
    /// distance stays but monsterForward goes false, so the stale value is ignored.
    /// </summary>
    public float distanceToTargetIdentifiedForward; // the distance to the tag that character is looking at that is also the monster we want to eventually fight
    public float distanceToTargetIdentifiedBackward; // the distance to the tag that character is looking at that is also the monster we want to eventually fight
    public float distanceToTargetIdentifiedLeftward;   // the distance to the tag that character is looking at that is also the monster we want to eventually fight
    public float distanceToTargetIdentifiedRightward;   // the distance to the tag that character is looking at that is also the monster we want to eventually fight

    // moveSpeed is determined by input Acceleration which is, in turn, determined by the type of terrain we're traveling over:
    public float fallingMaxSpeed = 10f; //10 is max falling speed, determines landing damage too
    public float acceleration; // how fast the fall occurs
    /// <summary>
    /// Cleared by every slide, rotate, stair and fall coroutine for its whole run and set back at
    /// its end, so only one such motion runs at a time.
    /// </summary>
    public bool PressableButton = true; // used at frame rate (60fps) to either enable or disable the onscreen buttons from being pressable based on system processing

    // distance from Vector3 6,6,6 to 6.55555,6.555555,6.555555 is not zero like you would expect
    // to normalize our position and check against a map we need Vector3 myPositionRounded to ready a rounded-down version of the Vector3 position
    // this allows for us to check raycast/obstructions more accurately by using a normalized rounded-down Vector3 of our position going forward
    // there is no point in using the y position to determine the rounded-down x,z position on the map grid because there is no overlap on the y axis
    // additionally, since the game uses a top-down mechanic, we never need the y axis to calculate where the player is on the map
    // however, the Vector3 myPositionRounded output on each end of a move should transfer to the Vector3 transform.position value with all of its accurate decimal values
    // now there exists a normalized rounded-down version of the Vector3 transform.position value that we can read
    public Vector3 myPositionRounded; // rounded-down X,Z to check map positions, this value stays rounded downed no decimals at end of moves during 10x10 grids

    public bool obstructionForward = false; // the button stats for when there is no navigational obstruction
    public bool obstructionBackward = false; // the button stats for when there is no navigational obstruction
    public bool obstructionLeft = false; // the button stats for when there is no navigational obstruction
    public bool obstructionRight = false; // the button stats for when there is no navigational obstruction
    public bool obstructionBelow = false; // the button stats for when there is no navigational obstruction

    public bool monsterForward = false; // the button stats for when there is no navigational obstruction
    public bool monsterBackward = false; // the button stats for when there is no navigational obstruction
    public bool monsterLeft = false; // the button stats for when there is no navigational obstruction
    public bool monsterRight = false; // the button stats for when there is no navigational obstruction

    /// <summary>
    /// Set each frame in Update from the monster flag and distance; a monster closer than 2 units
    /// blocks a step that way.
    /// </summary>
    bool obstructionMonsterForward = false; // the button stats for when there is no navigational obstruction
    bool obstructionMonsterBackward = false; // the button stats for when there is no navigational obstruction
    bool obstructionMonsterLeft = false; // the button stats for when there is no navigational obstruction
    bool obstructionMonsterRight = false; // the button stats for when there is no navigational obstruction

    public bool isPressingForward = false; // reset button presses to be off at the end of a button press
    public bool isPressingBackward = false; // reset button presses to be off at the end of a button press
    public bool isPressingLeftward = false; // reset button presses to be off at the end of a button press
    public bool isPressingRightward = false; // reset button presses to be off at the end of a button press
    public bool isPressingRotateLeft = false; // reset button presses to be off at the end of a button press
    public bool isPressingRotateRight = false; // reset button presses to be off at the end of a button press

    public bool movingForward = false;
    public bool movingBackward = false;
    public bool movingLeft = false;
    public bool movingRight = false;
    public bool isRotatingLeft = false;
    public bool isRotatingRight = false;
    public bool isMovingUpStairs = false;

    public LayerMask layerMask; // layermask to build in walls ("Wall") as the only layer you can collide against; this will include entities on that layer
    public LayerMask monsterLayerMask; // layermask to build in walls ("Wall") as the only layer you can collide against; this will include entities on that layer


    // make public so that the falling state can be invoked outside of this class
    public bool isFalling = false; // fall depends on obstructionBelow not YET being true w/ onPush comming from isPressingDown not being true
                             // if at any point the player is pushing down and has no obstruction below their run the state falling
    public bool playerGravity = false;
    /// <summary>
    /// Summed across frames while falling and handed to CalcFallDamage on landing, which resets it
    /// to zero.
    /// </summary>
    public float timeFalling = 0;

    public Vector3 finalPosition; // for fixed update obstructions get the final position to see if we need to patch anything

    public GameObject CombatMagicEmitPoint; // make a reference to combat magic emit point

    public GameObject CHAR_Oli_Ref;

    /// <summary>
    /// Unused; the monster rays here use Mathf.Infinity as their length.
    /// </summary>
    public float monsterFwdRayLength = 3f; // ray to determine how far away monsters are, use constants to avoid .55 float point issue


    // ____PRIVATE VARIABLES____
    // private variable trackers
    private float moveSeconds = .55f; // slower speed
    /// <summary>
    /// Duration in seconds of a 90 degree turn, as moveSeconds is the duration of a one-tile slide;
    /// larger values make motion slower.
    /// </summary>
    private float rotateSeconds = .5f; // slower speed

    private string doorTag = "Door";
    private string wallTag = "Wall";
    private string stairTag = "Stair";
    private string groundTag = "Ground";
    private string potionTag = "Potion";
    private string leverTag = "Lever";
    private string switchTag = "Switch";
    private string portcullisTag = "Portcullis";
    private string elevatorDoorTag = "ElevatorDoor";
    private string chestTag = "Chest";
    private string crystalBallTag = "Crystalball";
    private string oliCageTag = "OliCage";
    private string elevatorSwitchTag = "ElevatorSwitch";
    private string hagsElevatorSwitchTag = "HagsElevatorSwitch";
    private string enemyTag = "Enemy";
    private string shipTag = "Ship";
    private string keyDoorTag = "KeyDoor";
    private string paintingTag = "Painting";

    // make keysEnabled control input enabled with public boolean
    public bool keysEnabled = true;

    #region Initialize Gamestate
    // let start handle initial loading stuff
    void Awake()
    {
        // Last Awake wins, so only one CharController should be in a scene for other classes
        // reading instance.
        instance = this;
    }


    void Start()
    {
        // find the child named CombatMagicEmitPoint and keep its game object
        Transform[] allChildren = GetComponentsInChildren<Transform>();

        // If several children share the name, the last one found is kept.
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.name == "CombatMagicEmitPoint")
            {
                CombatMagicEmitPoint = child.gameObject;
            }
        }

        // find the child named CHAR_Oli and keep its game object
        Transform[] foundChildren = GetComponentsInChildren<Transform>();

        foreach (Transform currChild in foundChildren)
        {
            if (currChild.gameObject.name == "CHAR_Oli")
            {
                CHAR_Oli_Ref = currChild.gameObject;
            }
        }

        // our char doesn't really have a y position at zero, that would adjust the camera up too high, so to account for that turn on gravity at start()
        if (!obstructionBelow)
        {
            // Gravity is turned on after 2 seconds so the char does not drop before the ground ray
            // in FixedUpdate has had a chance to set obstructionBelow.
            Invoke("ActivateGravity", 2f);
        }
    }
    
    #endregion Initialize Gamestate




    // every frame fixed update, and normal update run together
    void Update()
    {

        if (keysEnabled)
        {
            // Calls the function that reads the keys as input
            GetKeys();
        }

        // when player is pressing any of these buttons & obstructionBelow is true -> process the onButtonPress __forward state
        if (isPressingForward && !movingForward && obstructionBelow)
        {
            // handle button press fwd
            ButtonPress_Forward();
        }

        // Holding a key keeps isPressing true, so every frame this tries again; PressableButton
        // inside the press method stops a new slide until the current one ends.
        if (isPressingBackward && !movingBackward && obstructionBelow)
        {
            // handle button press back
            ButtonPress_Backward();
        }
        if (isPressingLeftward && !movingLeft && obstructionBelow)
        {
            // handle button press left
            ButtonPress_Leftward();
        }
        if (isPressingRightward && !movingRight && obstructionBelow)
        {
            // handle button press right
            ButtonPress_Rightward();
        }

        if (isPressingRotateLeft && !isRotatingLeft && obstructionBelow)
        {
            //handle rotate left press
            ButtonPress_RotateLeft();
        }
        if (isPressingRotateRight && !isRotatingRight && obstructionBelow)
        {
            //handle rotate right press
            ButtonPress_RotateRight();
        }

        // always run falling if char is not pressing any button  including rotation buttons && there is no obstruction below && they're pressable (can be gamestate modified)
        if (!isMovingUpStairs && !obstructionBelow && PressableButton && playerGravity)
        {
            // Stair moves keep the char from being treated as falling while the ground ray can
            // miss mid-slope.
            isFalling = true;
        }

        if (isFalling)
        {
            // Starts a new FallingPlayer coroutine every frame isFalling is true; each adds one
            // frame of fall and waits for landing on its own.
            StartCoroutine(FallingPlayer());
        }




        // need to activate monster closenss alert in Update() bc if it was in the fixed update, it would send too many alerts per second

        // in update check to see if the the distance to target objects is close enough to activate give warning indicator *** IMPORTANT *** it does not enemy behavior at this point
        if (monsterForward && distanceToTargetIdentifiedForward < 2)
        {
            // Strict less-than: a monster at exactly 2 units away does not block.
            obstructionMonsterForward = true; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }
        else
        {
            obstructionMonsterForward = false; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }

        if (monsterBackward && distanceToTargetIdentifiedBackward < 2)
        {
            obstructionMonsterBackward = true; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }
        else
        {
            obstructionMonsterBackward = false; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }

        if (monsterRight && distanceToTargetIdentifiedRightward < 2)
        {
            obstructionMonsterRight = true; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }
        else
        {
            obstructionMonsterRight = false; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }

        if (monsterLeft && distanceToTargetIdentifiedLeftward < 2)
        {
            obstructionMonsterLeft = true; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }
        else
        {
            obstructionMonsterLeft = false; // allow enemy at distance 2 to prevent forward movement until the enemy path is unblocked
        }
    }

    #region Keypress Polling Methods
    /// <summary>
    /// Key down starts a press and any key up clears every press flag, so releasing one of two held
    /// keys also stops the other.
    /// </summary>
    public void GetKeys()
    {
        // on key down == true and the other button (up/down) != true then allow key down to be triggered, similar to singleton pattern
        // there is a caviate here because if you hold left and down on keyboard at the same time, when either one of the buttons is released not only do you
        // get an input algorythmic failure, but because the buttonPresses that are set to "false" don't exist to ever be set to false again, the frameworks falls
        // to a fail state and you must reset the char manually. Delete the extra method responses when these conditions are met to retained gamestate.

        // handle key down
        
        #region keydowns        
        if (Input.GetKeyDown("w"))
        {
            ButtonPress_Forward();
        }

        if (Input.GetKeyUp("w"))
        {
            // Clears all six press flags, not only forward.
            ButtonPress_Up();
        }

        if (Input.GetKeyDown("a"))
        {
            ButtonPress_Leftward();
        }

        if (Input.GetKeyUp("a"))
        {
            ButtonPress_Up();
        }

        if (Input.GetKeyDown("d"))
        {
            ButtonPress_Rightward();
        }

        if (Input.GetKeyUp("d"))
        {
            ButtonPress_Up();
        }

        if (Input.GetKeyDown("s"))
        {
            ButtonPress_Backward();
        }

        if (Input.GetKeyUp("s"))
        {
            ButtonPress_Up();
        }





        if (Input.GetKeyDown("q"))
        {
            ButtonPress_RotateLeft();
        }

        if (Input.GetKeyUp("q"))
        {
            ButtonPress_Up();
        }

        if (Input.GetKeyDown("e"))
        {
            ButtonPress_RotateRight();
        }

        if (Input.GetKeyUp("e"))
        {
            ButtonPress_Up();
        }

        if (Input.GetKeyDown("space"))
        {
            ButtonPress_Magic();
        }
        
        #endregion keydowns
    }

    public void MoveUpStairs(GameObject objectToMove, Vector3 end, float seconds)
    {
        StartCoroutine(MoveUpDownStairsOverSeconds(objectToMove, end, seconds));
    }


    /// <summary>
    /// Moves this component's transform while reading the start from objectToMove, and snaps
    /// objectToMove to end, so both should be the same object.
    /// </summary>
    public System.Collections.IEnumerator MoveUpDownStairsOverSeconds(GameObject objectToMove, Vector3 end, float seconds)
    {
        PressableButton = false; // set pressable stairs off

        float elapsedTime = 0;
        Vector3 startingPos = objectToMove.transform.position;
        while (elapsedTime < seconds)
        {
            isMovingUpStairs = true; // set this off when the coroutine finishes
            // SmoothStep eases in and out; with seconds at 0 the loop never runs and the char
            // jumps straight to end.
            transform.position = Vector3.Lerp(startingPos, end, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        PressableButton = true; // set pressable stairs back on
        isMovingUpStairs = false;
        // Lerp stops short of t = 1 as the loop exits early, so the final snap lands exactly on
        // end.
        objectToMove.transform.position = end;

    }

    public System.Collections.IEnumerator RotateLeftOverSeconds(GameObject objectToRotate, Quaternion endRotation, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true

        float elapsedTime = 0;

        Quaternion startingRotation = objectToRotate.transform.rotation;

        while (elapsedTime < seconds)
        {
            isRotatingLeft = true; // set this off when the coroutine finishes
            transform.rotation = Quaternion.Lerp(startingRotation, endRotation, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        isRotatingLeft = false;
        // Removes the small angle left when the last frame stops before t reaches 1, so turns stay
        // on exact 90 degree steps.
        transform.rotation = endRotation; // make sure rotatin is exactly 90 degrees
        PressableButton = true; // set pressable stairs back to true
    }

    public System.Collections.IEnumerator RotateRightOverSeconds(GameObject objectToRotate, Quaternion endRotation, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true


        float elapsedTime = 0;
        Quaternion startingRotation = objectToRotate.transform.rotation;
        while (elapsedTime < seconds)
        {
            isRotatingRight = true; // set this off when the coroutine finishes
            transform.rotation = Quaternion.Lerp(startingRotation, endRotation, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        isRotatingRight = false;
        transform.rotation = endRotation; // make sure rotation is exactly 90 degrees
        PressableButton = true; // set pressable stairs back to true
    }

    //  move character forward directional vector3 over seconds this is probably the worst way to do this
    public System.Collections.IEnumerator SlideForwardOverSeconds(GameObject objectToMove, Vector3 start, Vector3 end, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true

        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            movingForward = true;
            transform.position = Vector3.Lerp(start, end, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        movingForward = false;

        // Rounds x and z of the target to whole units and snaps there, e.g. 2.99997 becomes 3; y
        // is kept as given.
        MyPositionRounded(end); // run logic to round off the decimal positions to check the grid
        PressableButton = true; // set pressable stairs back to true
    }

    //needed to avoid a rounding problem on 10x10 grid // *** IMPORTANT *** this method must be called only (in each) SlideBackOverSeconds/SlideForwardOverSeconds/SlideLeftOverSeconds/SlideRightOverSeconds methods
    /*
     *  Rounds the x and z of the end position of a move to whole grid units and snaps the char there.
     *  Moving with the frame time (.deltatime) leaves the char slightly off its tile (e.g. 2.99997 instead of 3),
     *  which would otherwise make grid reads and raycast obstructions land on the wrong tile.
     */
    void MyPositionRounded(Vector3 myPosition)
    {
        // Mathf.Round sends halves to the even number, e.g. 2.5 becomes 2 and 3.5 becomes 4.
        myPositionRounded = new Vector3(Mathf.Round(myPosition.x), myPosition.y, Mathf.Round(myPosition.z));
        transform.position = myPositionRounded;
    }

    public System.Collections.IEnumerator SlideBackOverSeconds(GameObject objectToMove, Vector3 start, Vector3 end, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true

        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            movingBackward = true;
            transform.position = Vector3.Lerp(start, end, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        movingBackward = false;

        MyPositionRounded(end); // run logic to round off the decimal positions to check the grid
        PressableButton = true; // set pressable stairs back to true
    }

    public System.Collections.IEnumerator SlideLeftOverSeconds(GameObject objectToMove, Vector3 start, Vector3 end, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true

        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            movingLeft = true;
            transform.position = Vector3.Lerp(start, end, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        movingLeft = false;

        MyPositionRounded(end); // run logic to round off the decimal positions to check the grid
        PressableButton = true; // set pressable stairs back to true
    }

    public System.Collections.IEnumerator SlideRightOverSeconds(GameObject objectToMove, Vector3 start, Vector3 end, float seconds)
    {
        PressableButton = false; // only move the object when pressable is set to on == true

        float elapsedTime = 0;
        while (elapsedTime < seconds)
        {
            movingRight = true;
            transform.position = Vector3.Lerp(start, end, Mathf.SmoothStep(0f, 1.0f, (elapsedTime / seconds)));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        movingRight = false;

        MyPositionRounded(end); // run logic to round off the decimal positions to check the grid
        PressableButton = true; // set pressable stairs back to true
    }

    #region Falling Method Call Functions
    /// <summary>
    /// Each run moves the char one frame's worth down, then waits for ground, snaps y and applies
    /// damage, so several running runs each reset state and call damage.
    /// </summary>
    public System.Collections.IEnumerator FallingPlayer()
    {
        // isFalling is only == true when is pressing == false so it shouldn't conflict with general movement

        timeFalling += Time.deltaTime; // track how long the char is falling in this loop

        PressableButton = false; // only move the object when pressable is set to on == true

        // turn off button presses onscreen so the char cannot move until we turn on the toggle PressableButton == true again
        isPressingForward = false;
        isPressingBackward = false;
        isPressingLeftward = false;
        isPressingRightward = false;
        isPressingRotateLeft = false;
        isPressingRotateRight = false;


        if (obstructionBelow == false)
        {
            // Acceleration is units per second; it grows by 1 per step up to fallingMaxSpeed, e.g.
            // 0, 1, 2 and so on to 10.
            transform.position -= transform.up * acceleration * Time.deltaTime;

            // increase the fall speed each step until it reaches the max falling speed
            if (acceleration < fallingMaxSpeed)
            {
                acceleration += 1f;
            }
        }

        // Waits until the ground ray in FixedUpdate reports a hit before landing.
        yield return new WaitUntil(() => obstructionBelow == true);

        Vector3 position = transform.position;
        // Snaps height to the nearest half unit, e.g. 3.27 becomes 3.5 and 3.2 becomes 3.0.
        float RoundedY = Mathf.Round(position.y * 2) / 2;
        transform.position = new Vector3(transform.position.x, RoundedY, transform.position.z); // this snaps the last part of the landing to the correct height
        

        acceleration = 0; // reset to base state
        isFalling = false; // reset to base state
        PressableButton = true; // only move the object when pressable is set to on == true

        // Damage steps by fall time in seconds: up to 0.3 nothing, up to 0.8 sound only, up to 1.5
        // ten, up to 2 twenty, above 2 a hundred and death.
        CalcFallDamage(timeFalling);
    }

    public void CalcFallDamage(float time)
    {
        if (time <= 0.3f)
        {
            timeFalling = 0;
            time = 0;
            // Early return skips the audio and damage below and resets the timer itself.
            return; // no damage from small falls
        }
        if (time > 0.3f && time <= 0.8f) // no damage, landing sound only
        {
            AudioManager.instance.Play("landingDoof"); // slower falling

        }
        if (time > 0.8f && time <= 1.5f) // achieve 10 damage
        {
            HealthManager.instance.DecrementHealthHeavy(10);
            AudioManager.instance.Play("landingDoof"); // slower falling


            AudioManager.instance.Play("painSound");

            // add a little red flicker
            UIButtonListeners.instance.DisplayDamageBehind();
        }
        if (time > 1.5f && time <= 2f) // achieve 20 damage
        {

            HealthManager.instance.DecrementHealthHeavy(20);
            AudioManager.instance.Play("landingDoof"); // slower falling

            AudioManager.instance.Play("painSound2");

            // add a little red flicker
            UIButtonListeners.instance.DisplayDamageBehind();
        }
        if (time > 2f)
        {
            AudioManager.instance.Play("kneeCrunch");
            HealthManager.instance.DecrementHealthHeavy(100);

            // call the player to death
            // what order these are returned in is important to control the flow of execution
            // there is no priority system yet s call priority methods from within the health manager script instance
            HealthManager.instance.SendMessage("PlayerDeathRoutine");
        }

        timeFalling = 0;
        time = 0;

    }

    public void ActivateGravity()
    {
        playerGravity = true;
    }

    #endregion Falling Method Call Functions

    #endregion Keypress Polling Methods

    #region Switch Cases Onscreen Button Presses, Magic Press, and Überlegung for Button Release
    // a cleaner system to directly call the buttonpress like we do with the UI
    public void ButtonPress_Magic()
    {
        // make sure health manager status isn't zero first
        if (GetComponent<HealthManager>().manaHealth > 0 && !Oli_Manager.instance.isFrightened)
        {
            // decrement mana value on a 100 point system against our health manager script
            GetComponent<HealthManager>().DecrementMana(10);
            // set off OLI combat magic
            CHAR_Oli_Ref = GetComponent<ActionDetector>().oliCHAR; //-> this is more trivial to set up in editor

            CHAR_Oli_Ref.GetComponent<Oli_Manager>().SendMessage("Oli_Attack");
        }
    }

    public void ButtonPress_Up()
    {
        isPressingForward = false;
        isPressingBackward = false;
        isPressingLeftward = false;
        isPressingRightward = false;
        isPressingRotateLeft = false;
        isPressingRotateRight = false;
    }

    public void ButtonPress_Forward()
    {
        isPressingForward = true;

        // The press flag stays true even when not pressable, so Update keeps trying until the
        // current motion ends and the step can start.
        if (PressableButton)
        {
            // end position with respect to current position and Vector3.forward -not- transform.position
            Vector3 end = transform.position + transform.forward;
            // start position for the object is obviously where is moves away from so that is always the current position of the character
            Vector3 start = transform.position;

            // if obstructionForward and obstructionMonsterForward is == false, then run the slide method below
            // else set button pressing == false and dont run slide method in which case there is an obstruction that you need to patch

            if (!obstructionForward && !obstructionMonsterForward)
            {
                StartCoroutine(SlideForwardOverSeconds(this.gameObject, start, end, moveSeconds));

                // animate foot fall
                AudioManager.instance.modulatePitch("footFall");
                AudioManager.instance.Play("footFall");
            }
            else
            {
                // if there is an obstruction turn the button pressing to off so that we can still move in another direction
                isPressingForward = false;
                return;
            }
        }
    }

    public void ButtonPress_Backward()
    {
        isPressingBackward = true;

        if (PressableButton)
        {
            // end position with respect to current position and Vector3.forward -not- transform.position
            Vector3 end = transform.position - transform.forward;
            // start position for the object is obviously where is moves away from so that is always the current position of the character
            Vector3 start = transform.position;

            // if obstructionBackward and obstructionMonsterBackward is == false, then run the slide method below
            // else set button pressing == false and dont run slide method in which case there is an obstruction that you need to patch

            if (!obstructionBackward && !obstructionMonsterBackward)
            {
                StartCoroutine(SlideBackOverSeconds(this.gameObject, start, end, moveSeconds));

                // animate foot fall
                AudioManager.instance.modulatePitch("footFall");
                AudioManager.instance.Play("footFall");
            }
            else
            {
                // if there is an obstruction turn the button pressing to off so that we can still move in another direction
                isPressingBackward = false;
                return;
            }
        }
    }

    public void ButtonPress_Leftward()
    {
        isPressingLeftward = true;

        if (PressableButton)
        {
            // end position with respect to current position and Vector3.forward -not- transform.position
            Vector3 end = transform.position - transform.right;
            // start position for the object is obviously where is moves away from so that is always the current position of the character
            Vector3 start = transform.position;

            // if obstructionLeft and obstructionMonsterLeft is == false, then run the slide method below
            // else set button pressing == false and dont run slide method in which case there is an obstruction that you need to patch

            if (!obstructionLeft && !obstructionMonsterLeft)
            {
                StartCoroutine(SlideLeftOverSeconds(this.gameObject, start, end, moveSeconds));

                // animate foot fall
                AudioManager.instance.modulatePitch("footFall");
                AudioManager.instance.Play("footFall");
            }
            else
            {
                // if there is an obstruction turn the button pressing to off so that we can still move in another direction
                isPressingLeftward = false;
                return;
            }
        }
    }

    public void ButtonPress_Rightward()
    {
        isPressingRightward = true;

        if (PressableButton)
        {
            // end position with respect to current position and Vector3.forward -not- transform.position
            Vector3 end = transform.position + transform.right;
            // start position for the object is obviously where is moves away from so that is always the current position of the character
            Vector3 start = transform.position;

            // if obstructionRight and obstructionMonsterRight is == false, then run the slide method below
            // else set button pressing == false and dont run slide method in which case there is an obstruction that you need to patch

            if (!obstructionRight && !obstructionMonsterRight)
            {
                StartCoroutine(SlideRightOverSeconds(this.gameObject, start, end, moveSeconds));

                // animate foot fall
                AudioManager.instance.modulatePitch("footFall");
                AudioManager.instance.Play("footFall");
            }
            else
            {
                // if there is an obstruction turn the button pressing to off so that we can still move in another direction
                isPressingRightward = false;
                return;
            }
        }
    }

    public void ButtonPress_RotateLeft()
    {
        isPressingRotateLeft = true;

        if (PressableButton)
        {
            // rotate character 90 degrees to the left
            Quaternion end = transform.rotation * Quaternion.Euler(0, -90, 0);
            StartCoroutine(RotateLeftOverSeconds(this.gameObject, end, rotateSeconds));
        }
    }

    public void ButtonPress_RotateRight()
    {
        isPressingRotateRight = true;

        if (PressableButton)
        {
            // rotate character 90 degrees to the right
            Quaternion end = transform.rotation * Quaternion.Euler(0, 90, 0);
            StartCoroutine(RotateRightOverSeconds(this.gameObject, end, rotateSeconds));
        }
    }
    #endregion Switch Cases Onscreen Button Presses

    #region Fixed Update; Raycasts for Obstructions with Monster Behavior
    void FixedUpdate()
    {
        

        // ugly debugging and obstruction detection machines with Unity Raycasts
        // observation of player enemy proximity here
        // otherwise the options are being reseted inside on this script by resetting where you would use the onButtonRelease() calls
        // if an obstruction forward eg wall, door, enemy is detected put the obstruction up until its false
        // huge benefit: if the tag string is wrong, then no obstructions will ever be detected because the tags will be invalid

        RaycastHit movingObstructionForward; // obstruction forward 

        // Ray length 0.55 reaches the next tile's edge from a tile centre; no layer mask here, so
        // only the tag list decides what blocks.
        if (Physics.Raycast(transform.position, transform.forward, out movingObstructionForward, 0.55f)) // accept nothing into this raycast and rely on tags only
        {
            // A hit whose tag is not in this list leaves obstructionForward as it was, so an
            // earlier true can stay set until the ray hits nothing.
            if (movingObstructionForward.collider.CompareTag(doorTag) || movingObstructionForward.collider.CompareTag(wallTag)
                || movingObstructionForward.collider.CompareTag(stairTag) || movingObstructionForward.collider.CompareTag(groundTag)
                || movingObstructionForward.collider.CompareTag(potionTag) || movingObstructionForward.collider.CompareTag(leverTag)
                || movingObstructionForward.collider.CompareTag(switchTag) || movingObstructionForward.collider.CompareTag(portcullisTag) || movingObstructionForward.collider.CompareTag(elevatorDoorTag)
                || movingObstructionForward.collider.CompareTag(chestTag) || movingObstructionForward.collider.CompareTag(crystalBallTag)
                || movingObstructionForward.collider.CompareTag(oliCageTag) || movingObstructionForward.collider.CompareTag(elevatorSwitchTag)
                || movingObstructionForward.collider.CompareTag(hagsElevatorSwitchTag) || movingObstructionForward.collider.CompareTag(shipTag)
                || movingObstructionForward.collider.CompareTag(keyDoorTag) || movingObstructionForward.collider.CompareTag(paintingTag)) // check obstruction forward against string name
            {
                obstructionForward = true;
            }
        }
        else
        {
            obstructionForward = false;
        }

        RaycastHit movingObstructionBackward;
        if (Physics.Raycast(transform.position, -transform.forward, out movingObstructionBackward, 0.55f)) // accept nothing into this raycast and rely on tags only
        {
            if (movingObstructionBackward.collider.CompareTag(doorTag) || movingObstructionBackward.collider.CompareTag(wallTag) 
                || movingObstructionBackward.collider.CompareTag(stairTag) || movingObstructionBackward.collider.CompareTag(groundTag)
                || movingObstructionBackward.collider.CompareTag(potionTag) || movingObstructionBackward.collider.CompareTag(leverTag)
                || movingObstructionBackward.collider.CompareTag(switchTag) || movingObstructionBackward.collider.CompareTag(portcullisTag) || movingObstructionBackward.collider.CompareTag(elevatorDoorTag)
                || movingObstructionBackward.collider.CompareTag(chestTag) || movingObstructionBackward.collider.CompareTag(crystalBallTag)
                || movingObstructionBackward.collider.CompareTag(oliCageTag) || movingObstructionBackward.collider.CompareTag(elevatorSwitchTag)
                || movingObstructionBackward.collider.CompareTag(hagsElevatorSwitchTag) || movingObstructionBackward.collider.CompareTag(shipTag) 
                || movingObstructionBackward.collider.CompareTag(keyDoorTag) || movingObstructionBackward.collider.CompareTag(paintingTag)) // check obstruction backward against string name
            {
                obstructionBackward = true;
            }
        }
        else
        {
            obstructionBackward = false;
        }

        RaycastHit movingObstructionLeft;
        RaycastHit movingObstructionRight;
        if (Physics.Raycast(transform.position, transform.right, out movingObstructionRight, 0.55f)) // accept nothing into this raycast and rely on tags only
        {
            if (movingObstructionRight.collider.CompareTag(doorTag) || movingObstructionRight.collider.CompareTag(wallTag) 
                || movingObstructionRight.collider.CompareTag(stairTag) || movingObstructionRight.collider.CompareTag(groundTag)
                || movingObstructionRight.collider.CompareTag(potionTag) || movingObstructionRight.collider.CompareTag(leverTag)
                || movingObstructionRight.collider.CompareTag(switchTag) || movingObstructionRight.collider.CompareTag(portcullisTag) 
                || movingObstructionRight.collider.CompareTag(elevatorDoorTag) || movingObstructionRight.collider.CompareTag(chestTag)
                || movingObstructionRight.collider.CompareTag(crystalBallTag) || movingObstructionRight.collider.CompareTag(oliCageTag)
                || movingObstructionRight.collider.CompareTag(elevatorSwitchTag) || movingObstructionRight.collider.CompareTag(hagsElevatorSwitchTag) 
                || movingObstructionRight.collider.CompareTag(shipTag) || movingObstructionRight.collider.CompareTag(keyDoorTag)
                || movingObstructionRight.collider.CompareTag(paintingTag)) // check obstruction right against string name
            {
                obstructionRight = true;
            }
        }
        else
        {
            obstructionRight = false;
        }

        // halt char if there is any obstruction forward, backward, left or right
        if (Physics.Raycast(transform.position, -transform.right, out movingObstructionLeft, 0.55f)) // accept nothing into this raycast and rely on tags only
        {
            if (movingObstructionLeft.collider.CompareTag(doorTag) || movingObstructionLeft.collider.CompareTag(wallTag) 
                || movingObstructionLeft.collider.CompareTag(stairTag) || movingObstructionLeft.collider.CompareTag(groundTag)
                || movingObstructionLeft.collider.CompareTag(potionTag) || movingObstructionLeft.collider.CompareTag(leverTag) 
                || movingObstructionLeft.collider.CompareTag(switchTag) || movingObstructionLeft.collider.CompareTag(portcullisTag) || movingObstructionLeft.collider.CompareTag(elevatorDoorTag)
                || movingObstructionLeft.collider.CompareTag(chestTag) || movingObstructionLeft.collider.CompareTag(crystalBallTag)
                || movingObstructionLeft.collider.CompareTag(oliCageTag) || movingObstructionLeft.collider.CompareTag(elevatorSwitchTag)
                || movingObstructionLeft.collider.CompareTag(hagsElevatorSwitchTag) || movingObstructionLeft.collider.CompareTag(shipTag)
                || movingObstructionLeft.collider.CompareTag(keyDoorTag) || movingObstructionLeft.collider.CompareTag(paintingTag)) // check obstruction left against string name
            {
                obstructionLeft = true;
            }
        }
        else
        {
            obstructionLeft = false;
        }

        RaycastHit movingObstructionBelow;
        // Only this ray uses layerMask; length 0.6 must reach the floor from the char's height,
        // otherwise the char is treated as falling.
        if (Physics.Raycast(transform.position, -transform.up, out movingObstructionBelow, 0.6f, layerMask)) // only accept what the layer mask wants on entities accepted into this raycast
        {
            obstructionBelow = true; // obstructionBelow is on at all time and never becomes > 0.5x distance to make char float above surface

            // turn gracity off on our character is obstuction below is true
            playerGravity = false;
        }
        else
        {
            obstructionBelow = false;

            // in case char is moving up/down stairs the opacity of the plane will exclude char from the layer mask and they wont accept
            // the ground slope underneath when the char goes up or down a ladder (height .5) -> the char will pass through; this bool variable
            // will keep gravity off in that case gamestate too
            if (!isMovingUpStairs) {
                playerGravity = true;
            }
        }




        // ***** MONSTER RAYCASTS TO DETERMINE PLAYER PROXIMINTY: ***** changed the layer mask the monsters are on to -not- reflect obstructions so that they pass thru walls; there is a collider swap to enemy clip when passing thru walls
        RaycastHit remoteMonsterForward;
        // Infinite length on monsterLayerMask so monsters are seen through walls; the first hit on
        // that layer decides.
        if (Physics.Raycast(transform.position, transform.forward, out remoteMonsterForward, Mathf.Infinity, monsterLayerMask))
        { // change to monster layer mask to ignore the obstructions where the monster might be thru the wall
            // A hit that is not an "Enemy" leaves monsterForward at its last value.
            if (remoteMonsterForward.collider.CompareTag(enemyTag)) // check obstruction forward against string name
            {
                monsterForward = true;
                Transform objectHit = remoteMonsterForward.collider.transform;
                // if a monster is within 2 "spaces" near the char, it will wake up and move to obstruct the char, so we can no longer move where we would like around them
                distanceToTargetIdentifiedForward = Vector3.Distance(objectHit.position, transform.position);
            }
        }
        else
        {
            monsterForward = false;
        }

        RaycastHit remoteMonsterBackward;
        if (Physics.Raycast(transform.position, -transform.forward, out remoteMonsterBackward, Mathf.Infinity, monsterLayerMask))
        {
            if (remoteMonsterBackward.collider.CompareTag(enemyTag))
            {
                monsterBackward = true;
                Transform objectHit = remoteMonsterBackward.collider.transform;
                distanceToTargetIdentifiedBackward = Vector3.Distance(objectHit.position, transform.position);
            }
        }
        else
        {
            monsterBackward = false;
        }

        RaycastHit remoteMonsterLeft;
        RaycastHit remoteMonsterRight;

        
        if(Physics.Raycast(transform.position, transform.right, out remoteMonsterRight, Mathf.Infinity, monsterLayerMask))
        {
            if (remoteMonsterRight.collider.CompareTag(enemyTag))
            {
                monsterRight = true;
                Transform objectHit = remoteMonsterRight.collider.transform;
                distanceToTargetIdentifiedRightward = Vector3.Distance(objectHit.position, transform.position);
            }
        }
        else
        {
            monsterRight = false;
        }

        if(Physics.Raycast(transform.position, -transform.right, out remoteMonsterLeft, Mathf.Infinity, monsterLayerMask))
        {
            if (remoteMonsterLeft.collider.CompareTag(enemyTag))
            {
                monsterLeft = true;
                Transform objectHit = remoteMonsterLeft.collider.transform;
                distanceToTargetIdentifiedLeftward = Vector3.Distance(objectHit.position, transform.position);
            }
        }
        else
        {
            monsterLeft = false;
        }
        // ====================
        // distance to object math ends
    }
    #endregion Fixed Update; Raycats & Obstructions

}
