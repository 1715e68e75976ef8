// Stand-in for the Unity player's scenes and prefab: what the scene files and the Player prefab would hold, built in
// code as each scene loads. Only the objects that the scripts of that scene find by name or tag, or hold in their
// inspector fields, with the components the code asks of them; the onClick lists wired as the inspector would.
// Level scenes get nothing: their state creates the player from the prefab.
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    static readonly System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();
    static GameObject playerPrefab;
    /// <summary>The monsters' layer: the only one in the player's monsterLayerMask, so his monster rays pass walls.</summary>
    public const int MonsterLayer = 9;

    /// <summary>Builds each scene as SceneManager loads it, and registers the Player and key prefabs (Resources "Player", "PR_Key_Gold").</summary>
    public static void Install()
    {
        StandIn.SceneBuilder = Build;
        playerPrefab = Player();
        StandIn.RegisterPrefab("Player", playerPrefab);
        StandIn.RegisterPrefab("PR_Key_Gold", Key());
    }

    /// <summary>Builds the scene's objects inactive, then opens them all (Awake, OnEnable), as a scene load does.</summary>
    public static void Build(string scene)
    {
        roots.Clear();
        switch (scene)
        {
            case "SceneMenu": SceneMenu(); break;
            case "Level_Select": LevelSelect(); break;
            case "Loading_Scene": LoadingScene(); break;
            case "Level_Show_Map_Scene": LevelShowMap(); break;
            case "End_Credits": EndCredits(); break;
            case "LostScene_1": LostScene(); break;
        }
        foreach (GameObject root in roots.ToList()) root.SetActive(true);
    }

    // ____ the first scene: the persistent GameManager with its HUD, and the title menu ____

    static void SceneMenu()
    {
        GameManager();

        GameObject gui = UI("GUI_Canvas", null, typeof(Canvas), typeof(Animator), typeof(MainMenu), typeof(HagsCastleMainMenu));
        MainMenu menu = gui.GetComponent<MainMenu>();
        Button("ContinueButton", gui, "Continue", gui.GetComponent<HagsCastleMainMenu>().Continue);
        Button("LanguageButton", gui, "Language", menu.ShowLanguagePanel);
        Button("QuitButton", gui, "Quit", menu.Quit);

        // MainMenu writes the slot and replace buttons' labels while the select and delete screens are hidden, so
        // the buttons sit beside the screens (GUI_Canvas's animations slide them in and out). The slot buttons get
        // their listeners from MainMenu itself.
        menu.ProfileButton1 = Profile("ProfileButton1", gui, "Profile 1");
        menu.ProfileButton2 = Profile("ProfileButton2", gui, "Profile 2");
        menu.ProfileButton3 = Profile("ProfileButton3", gui, "Profile 3");
        menu.ReplaceProfile1 = Button("ReplaceProfile1", gui, "Player1", menu.DeleteProfile1).gameObject;
        menu.ReplaceProfile2 = Button("ReplaceProfile2", gui, "Player2", menu.DeleteProfile2).gameObject;
        menu.ReplaceProfile3 = Button("ReplaceProfile3", gui, "Player3", menu.DeleteProfile3).gameObject;
        GameObject select = UI("SaveSlot Select Screen", gui);
        menu.deleteProfileButtonRef = Button("DeleteButton", select, "Delete");
        Button("CancelButton", select, "Cancel", menu.SaveSlotSelectScreenCancel);
        Button("CancelButton", UI("SaveSlot Delete Screen", gui), "Cancel", menu.SaveSlotDeleteScreenCancel);

        // The door sequence ends in the CallStartGame animation event on MenuSetup.
        GameObject create = UI("Character Creation Screen", gui);
        menu.mainInputField = menu.inputFieldRef = UI("InputField", create, typeof(Image), typeof(InputField)).GetComponent<InputField>();
        Button("OKButton", create, "OK", menu.CharacterNameUpdated);
        Button("StartButton", create, "Start", menu.GhostDoorOpeningSequence);
        Button("CancelButton", create, "Cancel", menu.CharacterCreationCancel);

        GameObject languages = UI("LanguagePanel", gui);
        foreach (string language in new[] { "English", "French", "Spanish" })
        {
            var set = UI(language, languages, typeof(Image), typeof(Button), typeof(SetLanguage)).GetComponent<SetLanguage>();
            set._Language = language;
            set.GetComponent<Button>().onClick.AddListener(set.ApplyLanguage);
            Label("Text", set.gameObject, language);
        }
        UI("LanguageDropdown", languages, typeof(Image), typeof(Dropdown), typeof(SetLanguageDropdown));
        Button("CloseButton", languages, "Close", menu.HideLanguagePanel);

        UI("Animated Scroll", gui, typeof(Image), typeof(Animator), typeof(AnimatedScroll_Listener));
        Obj("MenuSetup", null, typeof(Animator), typeof(AnimEventTrigger_CallStartGame));
        Obj("Spider", null, typeof(Animator)).tag = "Spider";
        menu.menuMusicRef = Obj("MenuMusic", null, typeof(PlayMusic));
        menu.menuIntroRef = Obj("MenuIntro", null, typeof(PlayMusic));
    }

    static void GameManager()
    {
        GameObject gm = Obj("GameManager", null, typeof(StateManager), typeof(GameData), typeof(ASyncLoadingManager));
        gm.tag = "GameManager";
        StateManager manager = gm.GetComponent<StateManager>();
        UIButtonListeners ui = Obj("UIButtonListeners", gm, typeof(UIButtonListeners)).GetComponent<UIButtonListeners>();
        ui.CameraGUIRef = Obj("CameraGUI", gm, typeof(Camera));
        // Wired to the prefab's camera, the only player camera there is when the scene is made.
        ui.Camera_PlayerViewRef = playerPrefab.transform.Find("Camera_PlayerView").gameObject;

        GameObject canvas = UI("Canvas", gm, typeof(Canvas), typeof(CanvasGroup));
        GameObject main = UI("MainGUI", canvas);
        // A click is a press and a release (the buttons' EventTriggers: pointer down, pointer up).
        ui.ButtonForward = Button("ButtonForward", main, null, ui.Forward, ui.ButtonRelease);
        ui.ButtonBack = Button("ButtonBack", main, null, ui.Back, ui.ButtonRelease);
        ui.ButtonLeft = Button("ButtonLeft", main, null, ui.Left, ui.ButtonRelease);
        ui.ButtonRight = Button("ButtonRight", main, null, ui.Right, ui.ButtonRelease);
        ui.ButtonRotateLeft = Button("ButtonRotateLeft", main, null, ui.RotateLeft, ui.ButtonRelease);
        ui.ButtonRotateRight = Button("ButtonRotateRight", main, null, ui.RotateRight, ui.ButtonRelease);
        ui.ButtonForwardGO = ui.ButtonForward.gameObject;
        ui.ButtonBackwardGO = ui.ButtonBack.gameObject;
        ui.ButtonAction = Button("ButtonAction", main, null, ui.Action);
        ui.ButtonActionGO = ui.ButtonAction.gameObject;
        ui.ButtonRearActionGO = Button("ButtonRearAction", main, null, ui.RearAction).gameObject;
        ui.ButtonMonsterGO = Button("ButtonMonster", main, null, ui.Action).gameObject;
        ui.ButtonMonsterRearGO = Button("ButtonMonsterRear", main, null, ui.RearAction).gameObject;
        ui.ImageActionGO = UI("ImageAction", main, typeof(Image));
        ui.ImageActionRearGO = UI("ImageActionRear", main, typeof(Image));
        Button("ButtonMagic", main, null, ui.Magic);
        Button("PauseButton", main, "Pause", ui.SwitchPause);
        ui.ButtonCameraPanRef = UI("ButtonCameraPan", main, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        ui.ButtonCameraPanRef.onValueChanged.AddListener(on => { if (on) ui.ButtonCameraPan(); else ui.ButtonCameraPanReturn(); });
        ui.keyImageRef = UI("KeyImage", main, typeof(Image)).GetComponent<Image>();
        ui.HealthSlider = Slider("HealthSlider", main);
        ui.ManaSlider = Slider("ManaSlider", main);
        ui.ManaSliderGO = ui.ManaSlider.gameObject;

        GameObject pause = UI("PausePanel", canvas);
        Button("ContinueButton", pause, "Continue", ui.ContinueGame);
        Button("QuitButton", pause, "Quit", ui.QuitWarning);
        GameObject warning = UI("QuitWarning", canvas);
        Button("QuitSaveButton", warning, "Save and quit", ui.QuitGame);
        Button("QuitNoSaveButton", warning, "Quit without saving", ui.ContinueGame, manager.QuitNoSave);

        GameObject look = UI("Canvas_Lookaround", gm, typeof(Canvas), typeof(CanvasGroup));
        Button("ReturnButton", look, "Return", () => ui.ButtonCameraPanRef.isOn = false);

        GameObject overlaid = UI("CanvasOverlaid", gm, typeof(Canvas));
        GameObject fader = UI("Overlay_Image", overlaid, typeof(Image), typeof(Animator), typeof(LevelFader));
        fader.GetComponent<LevelFader>().animator = fader.GetComponent<Animator>();
        ui.levelFader = ui.Overlay_ImageRef = fader;
        ui.OverlayDamageAheadRef = UI("OverlayDamageAhead", overlaid, typeof(Image)).GetComponent<Image>();
        ui.OverlayDamageBehindRef = UI("OverlayDamageBehind", overlaid, typeof(Image)).GetComponent<Image>();
        ui.OverlayDamageLeftRef = UI("OverlayDamageLeft", overlaid, typeof(Image)).GetComponent<Image>();
        ui.OverlayDamageRightRef = UI("OverlayDamageRight", overlaid, typeof(Image)).GetComponent<Image>();
        ui.FullScreenDeathImage = UI("FullScreenDeathImage", overlaid, typeof(Image)).GetComponent<Image>();

        UI("GUI_LevelShow_Canvas", gm, typeof(Canvas));
    }

    // ____ the other menu scenes ____

    static void LevelSelect()
    {
        LevelSelect_Manager select = Obj("LevelSelect_Manager", null, typeof(LevelSelect_Manager)).GetComponent<LevelSelect_Manager>();
        GameObject canvas = UI("LevelSelect_Canvas", null, typeof(Canvas));
        for (int i = 0; i < select.LevelGroup.Length; i++)
        {
            string show = "ShowLevel" + (i + 1);
            UnityAction onClick = i < 25 ? () => select.SendMessage(show) : select.PlayEndCredits;
            select.LevelGroup[i] = new LevelButtonGroup { LevelButton = LevelButton(i, canvas, onClick) };
        }
        select.StartGameButton = Button("StartGameButton", canvas, "Start", select.ButtonStartGame).gameObject;
        Button("ReturnButton", canvas, "Main menu", select.ReturnToMainMenu);
        UI("Elf_Icon", canvas, typeof(Image));
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
    }

    static void LoadingScene()
    {
        GameObject loading = UI("Loading_Slider_Manager", null, typeof(Canvas), typeof(Loading_Slider_Manager));
        loading.GetComponent<Loading_Slider_Manager>().slider = Slider("Slider", loading);
    }

    static void LevelShowMap()
    {
        GameObject map = UI("LevelShow_Canvas", null, typeof(Canvas), typeof(AudioSource), typeof(LevelShow_Canvas_Manager));
        LevelShow_Canvas_Manager show = map.GetComponent<LevelShow_Canvas_Manager>();
        for (int i = 0; i < show.LevelGroup.Length; i++) show.LevelGroup[i] = new LevelButtonGroup { LevelButton = LevelButton(i, map) };
        UI("Elf_Icon", map, typeof(Image), typeof(Animation));
    }

    static void EndCredits()
    {
        Obj("End_Credits_Manager", null, typeof(End_Credits_Manager));
        Obj("Ship", null).tag = "Ship";
    }

    static void LostScene()
    {
        Lost_Scene_Manager lost = Obj("Lost_Scene_Manager", null, typeof(AudioSource), typeof(Lost_Scene_Manager)).GetComponent<Lost_Scene_Manager>();
        lost.hagSource = lost.GetComponent<AudioSource>();
        Obj("Elf", null, typeof(Animator));
        lost.CutsceneOliRef = Obj("Cutscene_Oli", null, typeof(Animator), typeof(AudioSource));
        lost.oliSource = lost.CutsceneOliRef.GetComponent<AudioSource>();
        lost.LostCanvas = UI("LostCanvas", null, typeof(Canvas));
    }

    // ____ the Player prefab: what the code takes from the player ____

    static GameObject Player()
    {
        var player = new GameObject("Player");
        player.SetActive(false);
        player.tag = "Player";
        player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        CharController controller = player.AddComponent<CharController>();
        controller.layerMask = ~0;
        controller.monsterLayerMask = 1 << MonsterLayer;
        player.AddComponent<ActionDetector>();
        player.AddComponent<HealthManager>();
        player.AddComponent<AudioManager>().sounds = new[] { "footFall", "landingDoof", "painSound", "painSound2", "kneeCrunch" }
            .Select(n => new Sound { name = n, clip = AudioClip.Create(n, 22050, 1, 44100, false) }).ToArray();

        Obj("Camera_PlayerView", player, typeof(Camera));
        GameObject rotating = Obj("Camera_RotatingVersion", player, typeof(Camera), typeof(TouchAimCamera));
        rotating.GetComponent<Camera>().enabled = false;
        rotating.GetComponent<TouchAimCamera>().enabled = false;

        GameObject arms = Obj("MoonSword_Arms", player, typeof(Animator));
        arms.tag = "Moonsword";
        MoonSword_Control sword = Obj("MoonSword", arms, typeof(AudioSource), typeof(MoonSword_Control)).GetComponent<MoonSword_Control>();
        sword.SwordPoint = Obj("SwordPoint", sword.gameObject);
        sword.SwordPoint.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        sword.xWeaponTrail = Obj("X-WeaponTrail", sword.gameObject, typeof(XftWeapon.XWeaponTrail));
        Obj("Magic_Arms", player);

        GameObject bolt = new GameObject("PR_PlayerMagicBolt");
        bolt.SetActive(false);
        bolt.AddComponent<Rigidbody>().useGravity = false;
        SphereCollider boltCollider = bolt.AddComponent<SphereCollider>();
        boltCollider.radius = 0.2f;
        // Not a trigger: scenery and the demon door reach it by OnCollisionEnter, the monsters' trigger bodies by OnTriggerEnter.
        bolt.AddComponent<PlayerMagicBoltManager>();
        StandIn.RegisterPrefab("PR_PlayerMagicBolt", bolt);
        Oli_Manager oli = Obj("CHAR_Oli", player, typeof(Oli_Manager)).GetComponent<Oli_Manager>();
        Obj("Oli_Mesh", oli.gameObject, typeof(SkinnedMeshRenderer));
        oli.PR_PlayerMagicBolt = bolt.transform;
        Obj("CombatMagicEmitPoint", player).transform.localPosition = new Vector3(0f, 0f, 0.5f);

        // The whole elf, seen by the look-around camera and the cutscenes; hidden until shown.
        GameObject elf = Obj("Elf_Actor", player, typeof(Animator), typeof(Elf_Behaviour));
        elf.SetActive(false);
        Elf_Behaviour behaviour = elf.GetComponent<Elf_Behaviour>();
        behaviour._oli = Obj("Oli_MASTER", elf);
        behaviour._oliPolyMesh = Obj("Oli_PolyMesh", behaviour._oli, typeof(SkinnedMeshRenderer));
        behaviour._sword = Obj("Moonsword Elf", elf, typeof(MeshRenderer));
        return player;
    }

    /// <summary>The key a guardian drops (Resources "PR_Key_Gold"): the player picks it up by walking into it.</summary>
    static GameObject Key()
    {
        var key = new GameObject("PR_Key_Gold");
        key.SetActive(false);
        key.AddComponent<BoxCollider>().isTrigger = true;
        key.AddComponent<AudioSource>();
        key.AddComponent<Key_Manager>().keyRef = Obj("Key_Gold", key, typeof(MeshRenderer));
        return key;
    }

    // ____ building blocks ____

    /// <summary>An object under parent, or an inactive scene root; its components wake when the scene opens.</summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components.Contains(typeof(RectTransform)) ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Type t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    static GameObject UI(string name, GameObject parent, params Type[] components)
    {
        return Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, string label, params UnityAction[] onClick)
    {
        Button button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (label != null) Label("Text", button.gameObject, label);
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>A profile slot: its label localises the default name only while MainMenu switches Localize on.</summary>
    static GameObject Profile(string name, GameObject parent, string term)
    {
        Button button = Button(name, parent, term);
        Localize localize = button.transform.Find("Text").gameObject.AddComponent<Localize>();
        localize.Term = term;
        localize.enabled = false;
        return button.gameObject;
    }

    static Slider Slider(string name, GameObject parent)
    {
        Slider slider = UI(name, parent, typeof(Slider)).GetComponent<Slider>();
        slider.fillRect = (RectTransform)UI("Fill", slider.gameObject, typeof(Image)).transform;
        return slider;
    }

    /// <summary>Level button n+1 of the map, six to a row.</summary>
    static GameObject LevelButton(int i, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Button("Level" + (i + 1), parent, (i + 1).ToString(), onClick);
        ((RectTransform)button.transform).anchoredPosition = new Vector2(100f * (i % 6), -100f * (i / 6));
        return button.gameObject;
    }
}
