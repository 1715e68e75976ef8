/*
 * Builds single level props by hand in the first scene and works them with the player's keys:
 * potions and the crystal ball, the key door, a note spawner, the pad door, switch and lever,
 * portal doors, teleports, the painting, the ship and the stairs. As the tests use them, w steps
 * forward, a and d step sideways, q and e turn, and f is the action. Prefab registers an inactive
 * template under a Resources path with StandIn, and Potion builds a potion with a pressure pad on
 * the cell in front of it. Between taps, StandIn.Run moves time forward so that animations and
 * timed effects can finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The level props as a level holds them, worked by the Player from the start's prefab with the keys.</summary>
public class PropTests : WorldTest
{
    public PropTests() { OpenFirstScene(); }

    /// <summary>An asset under a Resources path, built inactive as a prefab is.</summary>
    static GameObject Prefab(string path, params System.Type[] components)
    {
        // The object takes the last path segment as its name, so a clone is found as that name
        // plus (Clone).
        var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        // Components added while the template is inactive do not run Awake or Start on it.
        prefab.SetActive(false);
        foreach (System.Type type in components) prefab.AddComponent(type);
        StandIn.RegisterPrefab(path, prefab);
        return prefab;
    }

    static GameObject Potion<T>(Vector3 position, Vector3 padPosition) where T : Component
    {
        GameObject potion = Box(typeof(T).Name, position, Vector3.one * 0.5f, "Potion");
        potion.AddComponent<MeshRenderer>();
        potion.AddComponent<T>();
        // The pad is placed on the player's cell, so the potion is hit from the cell before it.
        Part(potion, "PressurePad", padPosition).AddComponent<MessageCollisionHealthPotion>();
        return potion;
    }

    [Fact]
    public void PotionsAndTheCrystalBallAheadGiveHealthAndManaOnce()
    {
        Floor(0, 1, toX: 2);
        GameObject health = Potion<PotionControl>(new Vector3(0, 0.5f, 1), new Vector3(0, 0.5f, 0));
        Potion<PotionManaControl>(new Vector3(1, 0.5f, 1), new Vector3(1, 0.5f, 0));
        GameObject ball = Box("CrystalBall", new Vector3(2, 0.5f, 0), Vector3.one * 0.5f, "Crystalball");
        ball.AddComponent<Animator>();
        ball.AddComponent<CrystalBall_Control>();
        Part(ball, "CrystalZone", new Vector3(1, 0.5f, 0)).AddComponent<MessageCollision_CrystalBall>();
        // The pop effect is registered under this path for the crystal ball to spawn.
        Prefab("Pickups/PR_Pickup_Pop", typeof(MeshRenderer), typeof(Pickup_Control));
        StartAt(new Vector3(0, 0.5f, 0));
        HealthManager.instance.playerHealth = 50;
        HealthManager.instance.manaHealth = 0;

        Tap("f");
        StandIn.Run(1.5f);
        Assert.Equal((70, 0), (HealthManager.instance.playerHealth, HealthManager.instance.manaHealth));
        // Drinking the health potion adds 20 (50 to 70), leaves mana at 0 and hides the potion's
        // mesh.
        Assert.False(health.GetComponent<MeshRenderer>().enabled);

        Tap("d");
        Tap("f");
        StandIn.Run(1.5f);
        // Stepping right and using the mana potion adds 50 mana.
        Assert.Equal(50, HealthManager.instance.manaHealth);

        Tap("e");
        Tap("f");
        // Turning to face the ball and using it fills mana to 100 at once, with no time run.
        Assert.Equal(100, HealthManager.instance.manaHealth);
        Transform pop = ball.transform.Find("PR_Pickup_Pop(Clone)");
        // The pop is spawned as a child of the ball, half a unit above its centre.
        Assert.Equal(ball.transform.position + new Vector3(0, 0.5f, 0), pop.position);
        StandIn.Run(2.5f);
        Assert.False(pop.GetComponent<MeshRenderer>().enabled);
        StandIn.Run(3f);
        // The pop is hidden by 2.5 s and destroyed by 5.5 s; == null follows Unity's overloaded
        // check for destroyed objects.
        Assert.True(pop == null);

        HealthManager.instance.manaHealth = 0;
        Tap("f");
        // A second use of the ball adds nothing, so it gives mana once.
        Assert.Equal(0, HealthManager.instance.manaHealth);
    }

    [Fact]
    public void TheKeyPickedUpOpensTheKeyDoorThatStayedShutWithoutIt()
    {
        Floor(0, 1, fromX: -1);
        GameObject door = Box("KeyDoor", new Vector3(0, 0.5f, 1), Vector3.one, "KeyDoor");
        door.AddComponent<Animator>();
        DungeonDoor_Lock_Control lockControl = door.AddComponent<DungeonDoor_Lock_Control>();
        lockControl.render = Part(door, "LockKey", door.transform.position, 0.2f).AddComponent<MeshRenderer>();
        lockControl.SFX_Door_Source = door.AddComponent<AudioSource>();
        lockControl.SFX_Key_Source = door.AddComponent<AudioSource>();
        lockControl.SFX_DoorLockFail_Source = door.AddComponent<AudioSource>();
        GameObject key = Box("Key", new Vector3(-1, 0.5f, 0), Vector3.one * 0.5f, trigger: true);
        key.AddComponent<AudioSource>();
        Key_Manager keyManager = key.AddComponent<Key_Manager>();
        keyManager.keyRef = Part(key, "KeyMesh", key.transform.position, 0.2f, trigger: false);
        keyManager.keyRef.AddComponent<MeshRenderer>();
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("f");
        Tap("w");
        // Using the door without the key leaves it shut, and w cannot pass it.
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);

        Tap("a");
        // Stepping left onto the key destroys it and lights the key image in the HUD.
        Assert.True(key == null);
        Assert.True(UIButtonListeners.instance.keyImageRef.enabled);

        Tap("d");
        Tap("f");
        StandIn.Run(1.5f);
        Assert.True(door.GetComponent<Animator>().GetBool("Activated"));
        // With the key, the action opens the door within 1.5 s and uses up the key image, and w
        // now passes.
        Assert.False(UIButtonListeners.instance.keyImageRef.enabled);
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);
    }

    [Fact]
    public void ANoteSpawnsAheadWhereThePlayerStopsFadesInAndGoesWhenHeReachesIt()
    {
        Floor(-1, 1);
        GameObject note = Prefab("Note", typeof(MeshRenderer), typeof(AudioSource), typeof(Greypoos_Note_Manager));
        Greypoos_Note_Manager manager = note.GetComponent<Greypoos_Note_Manager>();
        manager.sparkleParticles = Part(note, "Sparkles", Vector3.zero).AddComponent<ParticleSystem>().gameObject;
        manager.ParticleSpawnPosition = manager.sparkleParticles;
        manager.textMesh_Ref = Part(note, "Text", Vector3.zero).AddComponent<TMPro.TextMeshPro>();
        // The stand at z 1 carries the Note tag at the cell where the spawner is told to place the
        // note.
        Box("NoteStand", new Vector3(0, 0.5f, 1), Vector3.one * 0.5f, "Note", trigger: true);
        Object_Spawner spawner = Box("NoteSpawner", new Vector3(0, 0.5f, 0), Vector3.one * 0.9f, trigger: true).AddComponent<Object_Spawner>();
        spawner.spawnObject = note;
        spawner.spawnPosition = new Vector3(0, 0.5f, 1);
        // The player starts one cell before the spawner's trigger so that w walks into it.
        StartAt(new Vector3(0, 0.5f, -1));

        Tap("w");
        StandIn.Run(1.5f);
        GameObject spawned = GameObject.Find("Note(Clone)");
        Assert.Equal(new Vector3(0, 0.5f, 1), spawned.transform.position);
        Assert.Equal(1f, spawned.GetComponent<Renderer>().material.color.a);
        // After 1.5 s the clone stands at the spawn point, fully faded in: its material alpha and
        // text alpha are both 1.
        Assert.Equal(1f, spawned.GetComponentInChildren<TMPro.TextMeshPro>().color.a);

        Tap("w");
        // Stepping onto the note drops its alpha to 0 at once, and it is destroyed within 1 s.
        Assert.Equal(0f, spawned.GetComponent<Renderer>().material.color.a);
        StandIn.Run(1f);
        Assert.True(spawned == null);
    }

    [Fact]
    public void ThePadDoorOpensToTheActionFromEitherPadOrForAMonsterAndClosesBehind()
    {
        Floor(0, 2);
        GameObject door = Box("Door", new Vector3(0, 0.5f, 1), Vector3.one, "Door");
        door.AddComponent<Animator>();
        DoorControl control = door.AddComponent<DoorControl>();
        // The two pads sit on either side of the door, at z 0 outside and z 2 inside.
        foreach (var (name, z) in new[] { ("PressurePadOuter", 0f), ("PressurePadInner", 2f) })
        {
            GameObject pad = Part(door, name, new Vector3(0, 0.5f, z));
            pad.AddComponent<MessageCollision>();
            pad.AddComponent<PressurePad>();
        }
        Part(door, "MonsterPad", new Vector3(1, 0.5f, 1)).AddComponent<MonsterPressurePad>();
        GameObject monster = Box("Monster", new Vector3(5, 0.5f, 5), Vector3.one * 0.5f, "Enemy");
        // The monster starts away from the pad and is kinematic, so it is moved by setting its
        // position.
        monster.AddComponent<Rigidbody>().isKinematic = true;
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        monster.transform.position = new Vector3(1, 0.5f, 1);
        StandIn.Run(0.1f);
        Assert.True(control.isOpen);
        monster.transform.position = new Vector3(5, 0.5f, 5);
        StandIn.Run(0.1f);
        // The monster pad opens the door while the monster stands on it and closes it once the
        // monster leaves.
        Assert.False(control.isOpen);

        Tap("w");
        // While the door is shut, w cannot pass it.
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        Tap("f");
        Assert.False(door.GetComponent<Collider>().enabled);
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);
        // Opening turns off the door's collider, and once the player is through it is on again.
        Assert.True(door.GetComponent<Collider>().enabled);

        Tap("w");
        Tap("e");
        Tap("e");
        Tap("f");
        // From the inner pad, after turning around twice, the action opens the door from the other
        // side.
        Assert.True(control.isOpen);
    }

    [Fact]
    public void TheSwitchRaisesThePortcullisAndTheLeverOpensThePrisonDoor()
    {
        Floor(0, 2, fromX: -1, toX: 1);
        GameObject portcullis = Box("Portcullis", new Vector3(0, 0.5f, 1), Vector3.one, "Portcullis");
        Part(portcullis, "PortCullis_Grill_Animate", portcullis.transform.position).AddComponent<Animator>();
        // The switch is a solid half-size box on the cell to the right of the start.
        GameObject wallSwitch = Part(portcullis, "Switch", new Vector3(1, 0.5f, 0), 0.5f, "Switch", trigger: false);
        Part(wallSwitch, "Switch_Handle", wallSwitch.transform.position, 0.1f).AddComponent<Animator>();
        Part(portcullis, "SwitchZone", new Vector3(0, 0.5f, 0)).AddComponent<MessageCollision_Switch>();
        Portcullis_DoorControl gate = portcullis.AddComponent<Portcullis_DoorControl>();
        // A single AudioSource serves as both the switch sound and the portcullis sound.
        gate.SFX_SWITCH_source = gate.SFX_PORTCULLIS_source = portcullis.AddComponent<AudioSource>();

        var prison = new GameObject("PrisonDoors");
        GameObject lever = Part(prison, "Lever", new Vector3(-1, 0.5f, 1), 0.5f, "Lever", trigger: false);
        Part(lever, "P_Lever_switch", lever.transform.position, 0.1f).AddComponent<Animator>().gameObject.AddComponent<AudioSource>();
        Part(prison, "LeverZone", new Vector3(0, 0.5f, 1)).AddComponent<MessageCollision_LeverSwitch>().PrisonDoors_Ref = prison;
        // The cell door is a solid box tagged Wall at z 2, behind the lever zone.
        GameObject cell = Part(prison, "CellDoor", new Vector3(0, 0.5f, 2), 1f, "Wall", trigger: false);
        cell.AddComponent<Animator>();
        prison.AddComponent<PrisonDoorControl>().objects.Add(cell);
        GameObject entrance = Box("Entrance", new Vector3(0, 0.5f, 2), Vector3.one * 0.9f, trigger: true);
        entrance.AddComponent<Animator>();
        entrance.AddComponent<Portcullis_EntranceControl>();
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("e");
        Tap("f");
        // Facing right toward the switch, the action raises the portcullis.
        Assert.True(gate.doorOpen);
        Tap("q");
        Tap("w");
        // Turning back and stepping forward passes the portcullis to z 1.
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);

        Tap("q");
        Tap("f");
        // In the lever zone, facing left toward the lever, the action activates the cell door.
        Assert.True(cell.GetComponent<Animator>().GetBool("Activated"));
        Tap("e");
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 2), player.transform.position);
        // Turning forward again, the player steps onto z 2, and the entrance trigger there is
        // activated.
        Assert.True(entrance.GetComponent<Animator>().GetBool("Activated"));
    }

    [Theory]
    [InlineData(typeof(PortalDoorControl), "Level_Show_Map_Scene")]
    [InlineData(typeof(LastPortalDoorControl), "TheKeep_1")]
    public void ThePortalDoorSavesHealthAndManaAndLoadsTheNextLevel(System.Type doorType, string nextScene)
    {
        Game.current = new Game();
        Floor(0, 1);
        GameObject door = Box("PortalDoor", new Vector3(0, 0.5f, 1), Vector3.one * 0.9f, trigger: true);
        door.AddComponent<AudioSource>();
        // Reflection sets a public field named nextLevelNumber to 2 on whichever door type is
        // under test, so both types need a field by that name.
        doorType.GetField("nextLevelNumber").SetValue(door.AddComponent(doorType), 2);
        StartAt(new Vector3(0, 0.5f, 0));
        HealthManager.instance.playerHealth = 60;
        HealthManager.instance.manaHealth = 40;

        Tap("w");
        // Entering the portal turns off keys at once.
        Assert.False(ActionDetector.instance.keysEnabled);
        StandIn.Run(1.5f);

        Assert.Equal(nextScene, SceneManager.GetActiveScene().name);
        SaveLoad.Load();
        Game saved = SaveLoad.savedGames[SaveLoad.savedGames.Count - 1];
        // The scene depends on the door type, and health and mana are saved as strings in Level
        // and in row 0, column 5.
        Assert.Equal(("60", "40", "40"), (saved.Level.playerHealth, saved.Level.manaHealth, saved.PlayerData.PlayerArray[0, 5]));
    }

    [Theory]
    [InlineData(typeof(TeleportController), "TheKeep_1")]
    [InlineData(typeof(TeleportController1), "TheKeep_2")]
    [InlineData(typeof(TeleportController2), "TheDungeon_1")]
    public void TheTeleportSwitchesToItsLevelState(System.Type teleportType, string scene)
    {
        Game.current = new Game();
        Floor(0, 1);
        Box("Teleport", new Vector3(0, 0.5f, 1), Vector3.one * 0.9f, trigger: true).AddComponent(teleportType);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("w", 0f);
        // Steps up to 300 frames until the teleport's scene is active, then stops; the assert
        // below then catches a scene that never loaded.
        for (int frame = 0; frame < 300 && SceneManager.GetActiveScene().name != scene; frame++) StandIn.Step();
        // The new level's floor under its start.
        Vector3 start = StateManager.manager.startPosition;
        // A floor is laid under the new level's start, half a unit below it, so the player rests
        // there for the 2 s run.
        Floor((int)start.z, (int)start.z, start.y - 0.5f);
        StandIn.Run(2f);

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(start, player.transform.position);
    }

    [Fact]
    public void ThePaintingWatchesThePlayerAndTurnedBlocksItsTeleport()
    {
        Game.current = new Game();
        Floor(0, 1, toX: 1);
        GameObject painting = Box("Painting", new Vector3(0, 0.5f, 1), Vector3.one, "Painting");
        // The painting is turned 90 degrees around y, and its second box collider, three units
        // wide, is a trigger around it.
        painting.transform.rotation = Quaternion.Euler(0, 90, 0);
        painting.AddComponent<BoxCollider>().size = Vector3.one * 3f;
        painting.GetComponents<BoxCollider>()[1].isTrigger = true;
        painting.AddComponent<Animator>();
        painting.AddComponent<AudioSource>();
        SpookyPainting_Control eyes = painting.AddComponent<SpookyPainting_Control>();
        // The mask ~0 lets the detectors hit every layer.
        eyes.myLayerMask = ~0;
        eyes.detectorObject1 = Part(painting, "Left", new Vector3(-1, 0.5f, 1), 0.1f);
        eyes.detectorObject2 = Part(painting, "Right", new Vector3(1, 0.5f, 1), 0.1f);
        eyes.detectorObject3 = Part(painting, "Front", painting.transform.position, 0.1f);
        GameObject teleport = Box("Teleport", new Vector3(1, 0.5f, 0), Vector3.one * 0.9f, trigger: true);
        teleport.AddComponent<TeleportController>();
        painting.AddComponent<PaintingControl>().teleportObject = teleport;
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        // At the start the eyes face front; the action turns the painting.
        Assert.True(painting.GetComponent<Animator>().GetBool("EyesFront"));
        Tap("f");
        Assert.True(painting.GetComponent<Animator>().GetBool("isRotated"));
        Tap("d");

        Assert.Equal(new Vector3(1, 0.5f, 0), player.transform.position);
        // Stepping right onto the teleport leaves the active scene as SceneMenu, not the TheKeep_1
        // that TheTeleportSwitchesToItsLevelState expects from TeleportController.
        Assert.Equal("SceneMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheShipCarriesThePlayerToTheEndCredits()
    {
        Game.current = new Game();
        Floor(0, 1);
        GameObject ship = Box("Ship", new Vector3(0, 0.5f, 1), Vector3.one, "Ship");
        ship.AddComponent<ShipControl>();
        Part(ship, "Gangway", new Vector3(0, 0.5f, 0)).AddComponent<MessageCollision_Ship>();
        StartAt(new Vector3(0, 0.5f, 0));

        Tap("f");
        // Boarding from the gangway turns the overlay black at once, and End_Credits loads within
        // 1.5 s.
        Assert.Equal(Color.black, UIButtonListeners.instance.Overlay_ImageRef.GetComponent<UnityEngine.UI.Image>().color);
        StandIn.Run(1.5f);

        Assert.Equal("End_Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheStairAheadTakesThePlayerUpAndTheStairBehindTakesHimDownAndAMonsterOnItsLowerRayIsSeen()
    {
        Floor(0, 0);
        // Row 0 is the ground; row 2 is raised by one unit for the top of the stair.
        Floor(2, 2, 1f);
        GameObject stair = Box("Stair", new Vector3(0, 0, 1), new Vector3(1, 3.2f, 1), "Stair");
        stair.transform.rotation = Quaternion.Euler(0, -90, 0);
        stair.AddComponent<AudioSource>();
        // The destinations are on Ignore Raycast, so the stair's rays see only the player and monsters.
        Part(stair, "TopDestination", new Vector3(0, 1.5f, 2), 0.4f).AddComponent<StaircaseDestinationControl>().gameObject.layer = 2;
        Part(stair, "BottomDestination", new Vector3(0, 0.5f, 0), 0.4f).AddComponent<StaircaseDestinationControl>().gameObject.layer = 2;
        // DefaultRaycastLayers leaves out layer 2, Ignore Raycast, which the destinations are set
        // to above.
        stair.AddComponent<StairControl>().Layer = Physics.DefaultRaycastLayers;
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("f");
        StandIn.Run(1.5f);
        // The action climbs to the top destination, within 0.001 of it.
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 1.5f, 2), player.transform.position), 3);

        Tap("r");
        StandIn.Run(1.5f);
        // The r key brings the player back to the bottom destination.
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 0.5f, 0), player.transform.position), 3);

        // The monster is small and sits low at z 0.4, so only the lower ray can find it.
        Box("Monster", new Vector3(0, 0.5f, 0.4f), Vector3.one * 0.1f, "Enemy"); // nobody on the upper ray
        StandIn.Run(0.1f);
        Assert.True(stair.GetComponent<StairControl>().monsterIsInTheWay);
    }

    [Fact]
    public void TheStairPlusHoldsThePlayerStillUntilItsResetEvent()
    {
        Floor(0, 0);
        GameObject stair = Box("Stair", new Vector3(0, 0.5f, 1), Vector3.one, "Stair");
        Part(stair, "TopDestination", new Vector3(0, 1.5f, 2), 0.4f);
        Part(stair, "BottomDestination", new Vector3(0, 0.5f, 0), 0.4f).AddComponent<StaircaseDestinationControl>();
        stair.AddComponent<StairControlPlus>().colliding = true;
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        // The body is made non-kinematic first, so the switch to kinematic on the action can be
        // seen.
        player.GetComponent<Rigidbody>().isKinematic = false;

        Tap("f");
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        // The action holds the player still and turns off the stair's collider.
        Assert.False(stair.GetComponent<Collider>().enabled);

        stair.SendMessage("ResetPlayer");
        Assert.False(player.GetComponent<Rigidbody>().isKinematic);
        // The ResetPlayer message restores both.
        Assert.True(stair.GetComponent<Collider>().enabled);
    }
}
