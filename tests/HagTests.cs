/*
 * Drives the hag through timed runs in the first scene and checks her state name, the health
 * values and the tower lift's flags. Hag builds her as a trigger box turned to face -z, with her
 * claw half a unit ahead. Tower places her in a lift whose parts Part lays out in world
 * coordinates. Each test places the player after building, then alternates actions, taps and
 * StandIn runs in a fixed order, reading the results after each span.
 */
using UnityEngine;
using Xunit;

/// <summary>The hag as her level holds her, beside the first scene's GameManager and the Player prefab.</summary>
public class HagTests : WorldTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly opened first
    /// scene.
    /// </summary>
    public HagTests() { OpenFirstScene(); }

    /// <summary>Her body a trigger tagged Enemy, her eyes at the player's height, her state flag and her claw ahead of her.</summary>
    static StatePatternHag Hag(Vector3 position)
    {
        // A box half a unit wide and deep and one tall; as a trigger it reports overlaps without
        // blocking the player.
        GameObject go = Box("Hag", position, new Vector3(0.5f, 1f, 0.5f), "Enemy", trigger: true);
        // Turning 180 degrees about y points her forward down -z, toward the player, who begins at
        // a smaller z in every test here.
        go.transform.rotation = Quaternion.Euler(0, 180, 0);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        new GameObject("Flag", typeof(MeshRenderer)).transform.SetParent(go.transform, false);
        StatePatternHag hag = go.AddComponent<StatePatternHag>();
        hag.eyes = go.transform;
        // DefaultRaycastLayers takes in every layer except Ignore Raycast, layer 2.
        hag.myLayerMask = Physics.DefaultRaycastLayers;
        var claw = new GameObject("Claw");
        claw.transform.SetParent(go.transform, false);
        // In her turned frame local z 0.5 becomes -0.5 in world z, so with her at z 3 the claw
        // sits at z 2.5, between her and the player.
        claw.transform.localPosition = new Vector3(0, 0, 0.5f);
        claw.AddComponent<HagsClawAbility>().hag = hag;
        return hag;
    }

    [Fact]
    public void ReleasedSheChasesClawsBesideThePlayerStepsBackAndChasesHimAgain()
    {
        Floor(-3, 4);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 3));
        StandIn.Run(1f);
        Assert.Equal("StandingStateHag", hag.currentStateName);

        hag.arrivedAtLiftDestination = true;
        StandIn.Run(4.2f);
        Assert.Equal("FightStateHag", hag.currentStateName);
        // Read once she fights: she began at z 3 and the player is at z 0, so a start near z 1
        // means she closed two units before the fight began.
        Vector3 start = hag.startPosition;
        Assert.InRange(start.z, 0.9f, 1.1f);

        StandIn.Run(0.9f);
        Assert.Equal("BackStepStateHag", hag.currentStateName);
        // The player's health drops below 100 within the 0.9 seconds in which she both claws and
        // steps back.
        Assert.True(HealthManager.instance.playerHealth < 100);

        // Two units further back, the player draws her into a chase, and her z ending below
        // startPosition shows she has moved past where the fight began.
        player.transform.position = new Vector3(0, 0.5f, -2);
        StandIn.Run(1f);
        Assert.Equal("ChaseStateHag", hag.currentStateName);
        Assert.True(hag.transform.position.z < start.z);
    }

    [Fact]
    public void HerMagicWaitsOutTheFightAndIsCastOnceSheStepsBack()
    {
        Floor(0, 1);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 1));
        Hags_MagicAttack_Ability magic = hag.gameObject.AddComponent<Hags_MagicAttack_Ability>();
        magic.usingHagsMagicAttack = true;
        magic.firingTimeMin = magic.firingTimeMax = 0.1f;
        hag.arrivedAtLiftDestination = true;

        StandIn.Run(0.6f);
        Assert.Equal("FightStateHag", hag.currentStateName);
        // 0.6 seconds in, the 0.1 firing time has passed, yet isFiringMagic is still off while she
        // fights.
        Assert.False(hag.animator.GetBool("isFiringMagic"));

        StandIn.Run(0.6f);
        Assert.Equal("BackStepStateHag", hag.currentStateName);
        Assert.True(hag.animator.GetBool("isFiringMagic"));

        // The next cast blends her arm layer up from nothing again.
        for (int frame = 0; frame < 600 && magic.casting; frame++) StandIn.Step();
        // With the current cast run out by the loop above, this one steps until the next begins;
        // each loop stops after 600 frames, so a cast that never ends or never starts shows up as
        // a failed assert instead of a hang.
        for (int frame = 0; frame < 600 && !magic.casting; frame++) StandIn.Step();
        Assert.True(magic.casting);
        Assert.True(hag.animator.GetLayerWeight(1) < 0.5f);
    }

    [Fact]
    public void TheSwordAheadAndTheBoltThroughOliLowerTheHagsHealth()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 1));
        StateManager.manager.AddOli();
        StandIn.Run(0.1f);

        UIButtonListeners.instance.Action();
        StandIn.Run(0.5f);
        Assert.Equal(90f, hag.monsterHealth);

        // No run follows the tap, so the bolt's 50, from 90 down to 40, lands within the tap
        // itself.
        Tap("space");
        Assert.Equal(40f, hag.monsterHealth);
        Assert.Equal(90, HealthManager.instance.manaHealth);
    }

    [Fact]
    public void TheSwordAndTheBoltReachAGuardianToo()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternGuardian guardian = GuardianTests.Guardian(new Vector3(0, 0.5f, 1));
        StateManager.manager.AddOli();
        StandIn.Run(0.1f);

        UIButtonListeners.instance.Action();
        StandIn.Run(0.5f);
        Assert.Equal(10f, guardian.monsterHealth);

        Tap("space");
        // Health goes past zero unclamped: 10 less the bolt's 50 reads -40, the same 50 the hag
        // lost.
        Assert.Equal(-40f, guardian.monsterHealth);
    }

    [Fact]
    public void TheBoltBreaksTheDemonDoor()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        GameObject door = Box("ENV_Dungeonwall_DemonArch4_Door", new Vector3(0, 0.5f, 2), new Vector3(1, 1, 0.2f), "Wall");
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        door.AddComponent<Arch4_DemonDoorControl>();
        StateManager.manager.AddOli();

        Tap("space");

        Assert.True(door.GetComponent<Animator>().GetBool("Activated"));
        // One tap both raises the door's Activated flag and turns off its collider, opening the
        // way.
        Assert.False(door.GetComponent<Collider>().enabled);
    }

    static GameObject Part(string name, GameObject parent, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false, params System.Type[] components)
    {
        // A zero size makes a bare object with no collider; any other size builds a box. The
        // position is set again either way, since the bare object starts at the origin.
        GameObject go = size == Vector3.zero ? new GameObject(name) : Box(name, position, size, tag, trigger);
        go.transform.position = position;
        // worldPositionStays true keeps the world position just set, so Part takes world
        // coordinates whatever the parent's scale, such as the lift's y scale of 2.
        go.transform.SetParent(parent.transform, true);
        // The zones are on Ignore Raycast, as a level puts them, so the hag's sensor looks through them.
        if (trigger) go.layer = 2;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The hag's tower: her birdcage lift at z 3 between the ground floor (y 0) and the first floor (y 5),
    /// its external switch and the zones in front of the switch, the cage door and inside the cage; the
    /// room manager with its galleries and lights; the hag standing in the cage.
    /// </summary>
    static (Hags_Elevator_Control, HagsTower3_RoomManager, StatePatternHag) Tower()
    {
        Floor(0, 2);
        Floor(0, 2, 5f);
        GameObject lift = new GameObject("Hags_Elevator");
        // The lift stays inactive while its parts and control are added, and is switched on only
        // after HagRef, liftDestination and liftTime are set, so the control's start-up sees them
        // filled.
        lift.SetActive(false);
        lift.tag = "ElevatorDoor";
        lift.transform.position = new Vector3(0, 0, 3);
        lift.transform.localScale = new Vector3(1, 2, 1); // its destination is in its own units
        GameObject cage = Part("PR_Hags_BirdCage", lift, new Vector3(0, 0, 3), new Vector3(1, 2, 1), components: typeof(AudioSource));
        Part("CageFloor", cage, new Vector3(0, -0.05f, 3), new Vector3(1, 0.1f, 1), "Ground");
        Part("CageZone", cage, new Vector3(0, 0.5f, 3), new Vector3(0.8f, 0.8f, 0.8f), trigger: true, components: typeof(MessageCollision_Hag_Elevator_Override));
        Part("Birdcage_Switch", cage, new Vector3(0, 0.5f, 3.45f), new Vector3(0.3f, 0.3f, 0.05f), "ElevatorSwitch", components: typeof(Animator));
        Part("Birdcage_Elevator_Hags", lift, new Vector3(0, 0, 2.5f), Vector3.zero, components: new[] { typeof(Animator), typeof(AudioSource) });
        Part("DoorZone", lift, new Vector3(0, 5.5f, 2), new Vector3(0.8f, 0.8f, 0.8f), trigger: true, components: typeof(MessageCollision_Hags_ElevatorDoor));
        GameObject outside = Part("Hags_Birdcage_Switch_Ext", lift, new Vector3(0, 0.5f, 2), new Vector3(0.5f, 0.5f, 0.2f), "HagsElevatorSwitch", components: new[] { typeof(Animator), typeof(AudioSource) });
        Part("Birdcage_Switch_Handle", outside, new Vector3(0, 0.5f, 2), Vector3.zero, components: typeof(MeshRenderer));
        Part("Birdcage_Switch_Cylinder", outside, new Vector3(0, 0.5f, 2), Vector3.zero, components: typeof(MeshRenderer));
        Part("SwitchZone", lift, new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true, components: typeof(MessageCollision_Hags_ElevatorSwitchExternal));
        Part("PressurePad", lift, new Vector3(0, 5.05f, 2), new Vector3(0.8f, 0.1f, 0.8f), trigger: true);
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 3));
        hag.monsterHealth = 10f;
        Hags_Elevator_Control control = lift.AddComponent<Hags_Elevator_Control>();
        control.HagRef = hag.gameObject;
        // In the lift's units: y 2.5 times its y scale of 2 raises the cage 5, from the ground
        // floor to the first floor, carrying the hag from y 0.5 to the 5.5 asserted later.
        control.liftDestination = new Vector3(0, 2.5f, 0);
        control.liftTime = 2f;
        lift.SetActive(true);

        GameObject sounds = new GameObject("HagsAudioManager");
        sounds.SetActive(false);
        sounds.AddComponent<HagsAudioManager>().sounds = new[] { new Sound { name = "ManiacLaugh" } };
        sounds.SetActive(true);
        GameObject room = new GameObject("HagsTower3_RoomManager");
        room.SetActive(false);
        HagsTower3_RoomManager manager = room.AddComponent<HagsTower3_RoomManager>();
        manager.hagsLiftRef = lift;
        manager.hagRef = hag.gameObject;
        manager.DirectionalLight = new GameObject("Directional Light", typeof(Light));
        manager.SwitchCamera = new GameObject("SwitchCamera", typeof(Camera));
        manager.GalleryWest1 = manager.GalleryWest2 = manager.GalleryWest3 = manager.GalleryEast1 = manager.GalleryEast2 =
            manager.GalleryEast3 = manager.GalleryNorth = new GameObject("Gallery", typeof(Player_MessageCollision));
        manager.EnemyGroup = new[] { new MonsterGroup() };
        room.SetActive(true);
        return (control, manager, hag);
    }

    [Fact]
    public void HerLiftTakesHerUpTheDoorLetsHerLooseAndOnceSheIsKilledItTakesThePlayerDown()
    {
        var (lift, room, hag) = Tower();
        GameObject player = StartAt(new Vector3(0, 0.5f, 1));

        UIButtonListeners.instance.Action();
        StandIn.Run(2.5f);
        Assert.True(lift.isAtFirstFloor);
        Assert.Equal(new Vector3(0, 5.5f, 3), hag.transform.position);

        player.transform.position = new Vector3(0, 5.5f, 2);
        StandIn.Run(0.5f);
        UIButtonListeners.instance.Action();
        StandIn.Run(3.5f);
        Assert.True(lift.hagIsOntheLoose && Oli_Manager.instance.isFrightened);
        Assert.Equal("FightStateHag", hag.currentStateName);

        UIButtonListeners.instance.Action();
        StandIn.Run(1.5f);
        Assert.True(room.hagIsKilled);
        Assert.False(Oli_Manager.instance.isFrightened);
        // hag == null uses Unity's equality for destroyed objects, so it holds once her object is
        // destroyed even though the reference remains.
        Assert.True(hag == null);

        player.transform.position = new Vector3(0, 5.5f, 3);
        StandIn.Run(0.5f);
        UIButtonListeners.instance.Action();
        StandIn.Run(6.5f);
        Assert.True(lift.isAtGroundFloor);
        // The lift carries the player back down to y 0.5, to two decimal places.
        Assert.Equal(0.5f, player.transform.position.y, 2);

        player.transform.position = new Vector3(0, 0.5f, 0); // out of the cage, the lift is no longer his to work
        StandIn.Run(0.5f);
        Assert.False(ActionDetector.instance.isInPosition);
    }
}
