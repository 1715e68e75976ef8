/*
 * Builds level props from boxes and components around a player started from the first scene's
 * prefab, works them with key taps and timed runs, and checks positions, health, flags, sounds and
 * the active scene. Zone adds a message-collision component to a named child at a given place
 * inside a prop. Clip makes the one-second clips that the audio sources and controls are given.
 * The lift tests lay out the shaft so its zones line up with where the player starts and walks,
 * and call StandIn.Step once after the build, before the first tap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's props (lifts, traps, Oli's cage, cutscenes, effects) laid out as a level holds them, worked
/// by the player from the start's prefab.</summary>
public class LevelPartsTests : WorldTest
{
    /// <summary>
    /// Every test begins from a freshly opened first scene.
    /// </summary>
    public LevelPartsTests() { OpenFirstScene(); }

    static T Zone<T>(GameObject parent, Vector3 position) where T : Component
    {
        // Each zone is named after its component's type.
        return Part(parent, typeof(T).Name, position, 0.8f).AddComponent<T>();
    }

    /// <summary>
    /// 44100 samples at 44100 Hz in one channel make a one-second clip that is not streamed.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    [Fact]
    public void TheExternalSwitchCallsTheLiftItsDoorOpensAndItsSwitchCarriesThePlayerUp()
    {
        Floor(-1, 0);
        Floor(2, 2, 3f);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        // The lift's shaft at z 1, from the ground floor (y 0) to the first floor (y 3).
        var lift = new GameObject("Lift", typeof(AudioSource));
        lift.tag = "ElevatorDoor";
        lift.transform.position = new Vector3(0, 0, 1);
        lift.transform.localScale = new Vector3(1, 2, 1); // its destination is in its own units
        GameObject cage = Box("PR_Birdcage_Elevator", new Vector3(0, 0, 1), Vector3.one, "ElevatorDoor");
        // Raising the collider's centre by 0.5 makes the unit box span y 0 to 1 above the cage's
        // pivot at floor level.
        cage.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        cage.AddComponent<AudioSource>().clip = Clip("hum");
        cage.transform.SetParent(lift.transform);
        // The floor is a child of the cage, so it rides with it and the player stands on it.
        Box("LiftFloor", new Vector3(0, -0.05f, 1), new Vector3(1, 0.1f, 1), "Ground").transform.SetParent(cage.transform);
        Child("Birdcage_Elevator", cage, Vector3.zero, typeof(Animator), typeof(AudioSource));
        GameObject inner = Box("Birdcage_Switch", new Vector3(0.7f, 0.5f, 1), new Vector3(0.2f, 0.4f, 0.4f), "ElevatorSwitch");
        inner.AddComponent<Animator>();
        inner.AddComponent<AudioSource>();
        inner.transform.SetParent(cage.transform);
        GameObject outer = Box("Birdcage_Switch_Ext", new Vector3(-0.7f, 0.5f, 0), new Vector3(0.2f, 0.4f, 0.4f), "ElevatorSwitch");
        outer.AddComponent<Animator>();
        outer.transform.SetParent(lift.transform);
        var control = lift.AddComponent<Elevator_Control_Plus>();
        // In the lift's units: y 1.5 times its y scale of 2 is 3, the first floor's height, where
        // the cage is asserted to arrive.
        control.liftDestination = new Vector3(0, 1.5f, 0);
        control.liftTime = 2f;
        control.elevatorPingClip = Clip("ping");
        control.LiftBlockRef = Box("LiftBlock", new Vector3(0, 0.5f, 0.6f), new Vector3(1, 1, 0.1f), "Wall");
        // The block between the player and the shaft starts with its collider off.
        control.LiftBlockRef.GetComponent<Collider>().enabled = false;
        Zone<MessageCollision_ElevatorDoor>(lift, new Vector3(0, 0.5f, 0));
        Zone<MessageCollision_ElevatorSwitchExternal>(lift, new Vector3(0, 0.5f, 0));
        Zone<MessageCollision_ElevatorSwitch>(cage, new Vector3(0, 0.5f, 1));
        cage.transform.position = new Vector3(0, 3, 1); // the lift waits upstairs
        StandIn.Step();

        Tap("q");
        Tap("f"); // the switch beside the shaft calls the lift down, empty
        StandIn.Run(1.5f);
        // After 1.5 seconds the empty cage is at the ground floor and still tagged ElevatorDoor.
        Assert.Equal(new Vector3(0, 0, 1), cage.transform.position);
        Assert.True(cage.CompareTag("ElevatorDoor"));

        Tap("e");
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position); // the shut door blocks
        Tap("f");
        // One f tap by the shut door opens it.
        Assert.True(control.doorOpen);
        Tap("w");
        Tap("e");
        Tap("f"); // the switch in the cage
        // The cage switch starts the ride at once, before any run.
        Assert.True(control.liftIsMoving);
        StandIn.Run(1.5f);

        Assert.Equal(new Vector3(0, 3, 1), cage.transform.position);
        // Though carried to y 3.5, 0.5 above the cage floor at 3, the player ends under
        // StateManager's transform again, not the cage's.
        Assert.Equal(3.5f, player.transform.position.y, 2);
        Assert.Same(StateManager.manager.transform, player.transform.parent);
        Assert.True(control.doorOpen);
        Tap("q");
        Tap("w");
        // A last step takes him out onto the first floor at z 2.
        Assert.Equal(2f, player.transform.position.z);
    }

    [Fact]
    public void TheLiftWithAnOverrideZoneLeavesOnItsOwnWithThePassengerAndOpensUpstairs()
    {
        Floor(0, 0);
        Floor(2, 2, 4f);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        var lift = new GameObject("Lift");
        lift.tag = "ElevatorDoor";
        lift.transform.position = new Vector3(0, 0, 1);
        lift.transform.localScale = new Vector3(1, 2, 1); // its destination is in its own units
        var cage = Child("PR_Birdcage_Elevator", lift, Vector3.zero);
        Box("LiftFloor", new Vector3(0, -0.05f, 1), new Vector3(1, 0.1f, 1), "Ground").transform.SetParent(cage.transform);
        GameObject door = Box("Birdcage_Elevator", new Vector3(0, 0.5f, 1.45f), new Vector3(1, 1, 0.1f), "Wall");
        door.AddComponent<Animator>();
        door.transform.SetParent(cage.transform);
        var control = lift.AddComponent<Elevator_Control>();
        // y 2 times the lift's y scale of 2 puts the cage at y 4 once the 3-second ride ends.
        control.liftDestination = new Vector3(0, 2, 0);
        control.liftTime = 3f;
        // Small, so that the player is well into the cage when it leaves.
        Zone<MessageCollision_Elevator_Override>(cage, new Vector3(0, 0.5f, 1.2f)).transform.localScale = Vector3.one / 8;
        var sparks = Zone<Elevator_Sparks_Control>(cage, new Vector3(0, 0.5f, 1));
        sparks.gameObject.AddComponent<AudioSource>();
        (sparks.sparkParticles, sparks.brokenClip) = (new GameObject("Sparks", typeof(ParticleSystem)), Clip("broken"));
        StandIn.Step();

        Tap("w");
        // A single step into the cage is enough: the override zone starts the lift without a
        // switch, and 3 seconds covers its liftTime.
        StandIn.Run(3f);

        Assert.Equal(new Vector3(0, 4, 1), cage.transform.position);
        Assert.Equal(4.5f, player.transform.position.y, 1);
        Assert.True(door.GetComponent<Animator>().GetBool("DoorOpen"));
        Assert.False(door.GetComponent<Collider>().enabled);
        // The sparks are playing and their zone's collider has been turned off.
        Assert.True(sparks.sparkParticleSystem.isPlaying && !sparks.GetComponent<Collider>().enabled);
        Tap("w");
        Assert.Equal(2f, player.transform.position.z);
    }

    [Fact]
    public void TheDepletorTakesTenAtEachEntryAndTheToiletThirtyOncePerVisitAndAZoneSeesThePlayerOnlyInside()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        Box("HealthDepletor", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true).AddComponent<HealthDepletor>();
        Box("Toilet", new Vector3(0, 0.5f, 2), new Vector3(0.8f, 0.8f, 0.8f), trigger: true).AddComponent<Toilet_Manager>();
        // The depletor and the zone share z 1 and the toilet is at z 2, each one step along the
        // player's way.
        var zone = Box("Zone", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true).AddComponent<Zone_MessageCollision>();

        Tap("w");
        Assert.Equal(90, HealthManager.instance.playerHealth);
        // One step into the depletor takes 100 to 90, and the zone sees him while he is inside it.
        Assert.True(zone.isDetectingPlayer);
        Tap("w");
        StandIn.Run(1f);
        Assert.Equal(60, HealthManager.instance.playerHealth);
        // The next step into the toilet takes 30 more, 90 to 60, and once he is out of the zone it
        // no longer sees him.
        Assert.False(zone.isDetectingPlayer);
        Tap("s");
        Tap("w");
        // Back into the depletor (-10) and forward into the toilet again (-30): 60 becomes 20,
        // since a new visit charges again.
        Assert.Equal(20, HealthManager.instance.playerHealth);
    }

    [Fact]
    public void TheDeathlyBoxKillsThePlayerAndF1OnTheLostSceneGoesBackToTheSetUp()
    {
        Game.current = new Game();
        Floor(0, 1);
        StartAt(new Vector3(0, 0.5f, 0));
        Box("Deathly_TriggerBox", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true).AddComponent<Deathly_TriggerBox>();

        Tap("w");
        // The box sets the player's health to 0 straight away.
        Assert.Equal(0, HealthManager.instance.playerHealth);
        StandIn.Run(2f);
        // Two seconds later the lost scene is active.
        Assert.Equal("LostScene_1", SceneManager.GetActiveScene().name);

        Tap("F1");
        Assert.Equal("Level_Select", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OpeningOlisCageUnlocksOliWhomTheElfShowsAndTheNextLevelRestoresTheSavedUnlock()
    {
        Game.current = new Game();
        Floor(0, 1);
        StartAt(new Vector3(0, 0.5f, 0));
        StateManager.manager.HideOli(); // as the level state does while Oli is locked
        GameObject cage = Box("OliCage", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), "OliCage");
        cage.AddComponent<Animator>();
        OliCageControl control = cage.AddComponent<OliCageControl>();
        control.Cutscene_Oli = new GameObject("Cutscene_Oli", typeof(Animator));
        control.Cutscene_Oli_Animator = control.Cutscene_Oli.GetComponent<Animator>();
        // SendMessage calls Show_Elf_Actor by name on the ActionDetector's object, bringing out
        // the elf so its Oli can be checked.
        ActionDetector.instance.SendMessage("Show_Elf_Actor");
        StandIn.Step();
        GameObject elfsOli = ActionDetector.instance.elfActorGO.GetComponent<Elf_Behaviour>()._oli;
        Assert.False(elfsOli.activeSelf);
        Assert.False(ActionDetector.instance.magicArmsRef.activeSelf);

        Tap("f");
        Assert.True(ActionDetector.instance.oliUnlocked);
        Assert.True(ActionDetector.instance.magicArmsRef.activeSelf);
        Assert.True(elfsOli.activeSelf);
        Assert.True(control.Cutscene_Oli_Animator.GetBool("isJumping"));
        // Opening the cage unlocks Oli, shows the elf's Oli and the magic arms, starts the
        // cutscene jump and takes the keys from the player.
        Assert.False(CharController.instance.keysEnabled);
        StandIn.Run(4f);
        Assert.False(control.Cutscene_Oli.activeSelf);
        // Four seconds on, the cutscene Oli is hidden and the keys work again.
        Assert.True(CharController.instance.keysEnabled);

        SaveLoad.Load();
        // The save holds the unlock as the string "1" in its last saved game.
        Assert.Equal("1", SaveLoad.savedGames[SaveLoad.savedGames.Count - 1].Level.oliUnlocked);
        StateManager.manager.LoadLevel(2);
        StandIn.Run(5f);
        Assert.Equal("TheKeep_1", SceneManager.GetActiveScene().name);
        Assert.True(ActionDetector.instance.oliUnlocked);
        // Loading level 2 and running 5 seconds lands in TheKeep_1 with Oli still unlocked and the
        // arms shown.
        Assert.True(ActionDetector.instance.magicArmsRef.activeSelf);
    }

    [Fact]
    public void TheBaileysCutscenePlaysWhenThePlayerWalksInThenGivesTheViewBackAndOpensTheWall()
    {
        Floor(0, 2);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        GameObject wall = Box("WallBlocker", new Vector3(0, 0.5f, 2), Vector3.one, "Wall");
        GameObject room = Box("TheBailey_1_RoomManager", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true);
        room.AddComponent<AudioSource>();
        var manager = room.AddComponent<TheBailey_1_RoomManager>();
        manager.wallBlocker = wall;
        manager.dustParticles = new GameObject("Dust").AddComponent<ParticleSystem>();
        manager.cutsceneRig = new GameObject("CutsceneRig");
        manager.cutsceneActor = new GameObject("CutsceneActor");
        manager.cutsceneAudioClip = Clip("cutscene");
        manager.hagLaughingClip = Clip("laugh");
        CanvasGroup hud = UIButtonListeners.instance.CanvasRef.GetComponent<CanvasGroup>();
        StandIn.Step();
        Assert.False(manager.cutsceneRig.activeSelf);

        Tap("w");
        Assert.Equal(0f, hud.alpha);
        Assert.False(ActionDetector.instance.Camera_PlayerView.activeSelf);
        Assert.True(ActionDetector.instance.elfActorGO.activeSelf);
        Assert.True(manager.cutsceneRig.activeSelf && manager.cutsceneActor.activeSelf);
        Assert.True(manager.cutsceneAudioSource.isPlaying && manager.dustParticles.isPlaying);
        // Walking into the room's trigger hides the HUD and the player camera, shows the elf and
        // the cutscene rig, plays the sound and the dust, and takes the keys.
        Assert.False(CharController.instance.keysEnabled);

        StandIn.Run(7f);
        Assert.Equal(1f, hud.alpha);
        Assert.True(ActionDetector.instance.Camera_PlayerView.activeSelf);
        Assert.False(ActionDetector.instance.elfActorGO.activeSelf);
        Assert.False(manager.cutsceneRig.activeSelf || manager.cutsceneActor.activeSelf || manager.dustParticles.isPlaying);
        Tap("w");
        // Seven seconds on, everything is reversed, and the player can now walk to z 2, where the
        // wall stood.
        Assert.Equal(new Vector3(0, 0.5f, 2), player.transform.position);
    }

    [Fact]
    public void TheFadesLightsAudioAndSettingsDoWhatTheirCodeSays()
    {
        Floor(0, 1);
        StartAt(new Vector3(0, 0.5f, 0));
        var door = new GameObject("Door", typeof(Animator), typeof(FadeAlphaScript));
        Material brace = Child("Dungeonwall_Arch2DoorBrace", door, Vector3.zero, typeof(MeshRenderer)).GetComponent<Renderer>().material;
        Text title = new GameObject("Title", typeof(Text), typeof(Fade_Text)).GetComponent<Text>();
        // FadeToBlack is called before the fade canvas exists.
        UIButtonListeners.instance.FadeToBlack();
        new GameObject("FadeCanvas", typeof(FadeCanvas), typeof(FadeTransition_Overlay));
        Image overlay = UIButtonListeners.instance.Overlay_ImageRef.GetComponent<Image>();
        var flash = new GameObject("Flash", typeof(Light), typeof(Animation)).AddComponent<LightFlash_Manager>();
        flash.Light = flash.GetComponent<Light>();
        var sun = new GameObject("Sun").AddComponent<SetSunLight>();
        sun.transform.rotation = Quaternion.Euler(30, 0, 0);
        sun.water = new GameObject("Water").AddComponent<MeshRenderer>();
        sun.stars = new GameObject("Stars").transform;
        var music = new GameObject("Music").AddComponent<PlayMusic>();
        music.music = Clip("music");
        music.delay = 0.5f;
        music.loop = true;
        var animAudio = new GameObject("Anim").AddComponent<PlayAudioFromAnimEvent>();
        animAudio.sound = Clip("anim");
        var portcullis = new GameObject("Portcullis").AddComponent<PlayPortcullisAudioFromAnimEvent>();
        (portcullis.portcullisSound, portcullis.ghostDoorSound) = (Clip("portcullis"), Clip("ghost"));
        portcullis.portcullisSource = new GameObject("PortcullisSource").AddComponent<AudioSource>();
        portcullis.ghostDoorSource = new GameObject("GhostDoorSource").AddComponent<AudioSource>();
        GameObject steps = Box("Steps", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), trigger: true);
        var footsteps = steps.AddComponent<FootStepAudio_Controller>();
        (footsteps.audioSource, footsteps.audioClip) = (steps.AddComponent<AudioSource>(), Clip("step"));
        new GameObject("Settings", typeof(FPSDisplay)).AddComponent<TargetFrameRate>().target = 30;
        StandIn.Step();

        Assert.Equal(0f, title.color.a);
        Assert.False(UIButtonListeners.instance.isFaded);
        Assert.InRange(overlay.color.a, 0f, 0.1f);
        Assert.True(flash.Light.intensity == 0f && flash.GetComponent<Animation>().isPlaying);
        Assert.Equal(sun.transform.rotation, sun.stars.rotation);
        // After one step the title is transparent, isFaded is false, the overlay is near clear,
        // the flash is dark while its animation plays, the stars share the sun's rotation, and
        // vSync is off with 30 frames a second targeted.
        Assert.Equal((0, 30), (QualitySettings.vSyncCount, Application.targetFrameRate));

        door.GetComponent<Animator>().SetBool("Activated", true);
        animAudio.SendMessage("PlayAudioFromAnimationEvent");
        portcullis.SendMessage("PlayPortcullisSound");
        portcullis.SendMessage("PlayGhostDoorSound");
        Tap("w");
        Assert.True(footsteps.audioSource.isPlaying && animAudio.GetComponent<AudioSource>().isPlaying);
        Assert.True(portcullis.portcullisSource.isPlaying && portcullis.ghostDoorSource.isPlaying);
        Assert.Equal(0.2f, portcullis.ghostDoorSource.volume);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        // Once the door's Activated flag is up, the brace's alpha has gone below zero.
        Assert.True(brace.color.a < 0f);
        Assert.True(overlay.color.a > 0.95f);
        // The water's texture slides along x by a hundredth of Time.time.
        Assert.Equal(new Vector2(Time.time / 100, 0), sun.water.material.mainTextureOffset);

        music.SendMessage("FadeOut");
        UIButtonListeners.instance.levelFader.GetComponent<LevelFader>().FadeToLevel();
        StandIn.Run(3.5f);
        Assert.False(music.GetComponent<AudioSource>().isPlaying);
        Assert.True(UIButtonListeners.instance.levelFader.GetComponent<Animator>().GetBool("FadeOut"));
        Assert.True(title.color.a > 0f);
        // 16.7 is 1000 / 60 rounded to one place, the frame time that goes with 60 fps in the same
        // label.
        Assert.Contains("16.7 ms (60 fps)", GUI.labels);
    }
}
