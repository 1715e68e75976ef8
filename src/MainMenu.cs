/*
 * Runs the main menu's three save slots, each a row of Game.current.PlayerData.PlayerArray in
 * which column 0 is the slot's label and column 1 holds "SetUpState" while the slot is unused.
 * Start loads the saves, picks Game.current, then NewGameCheckSaveSlotAvailable wires each slot
 * button either to character creation or to starting that profile. Creation goes through
 * CharacterCreationScreen, which records the slot in profileNumber, and ends in
 * CharacterNameUpdated or CharacterCreationCancel. Starting goes through StartGamePlayerN and
 * GhostDoorOpeningSequence, while StartGame saves and switches the StateManager to SetupState.
 * Screens change mostly by setting Animator bools and toggling GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Assets.Code.States;
using Assets.Code.Interfaces;

public class MainMenu : MonoBehaviour
{
    public StateManager manager;
    public GameObject GameManagerRef;
    public Button createProfileButton1Ref;
    public Button createProfileButton2Ref;
    public Button createProfileButton3Ref;
    public Button deleteProfileButtonRef;
    public GameObject menuMusicRef;
    public GameObject menuIntroRef;

    /// <summary>
    /// Slot index 0 to 2, set by CharacterCreationScreen or StartGamePlayerN and read later by
    /// CharacterNameUpdated, CharacterCreationCancel and StartGame; any other value makes the name
    /// methods change nothing.
    /// </summary>
    int profileNumber;
    public InputField mainInputField;
    public string inputFieldCharacterText;

    /// <summary>
    /// Looks the AudioSource up on every access instead of caching it, so it yields null on an
    /// object without one, as before Start adds it.
    /// </summary>
    private AudioSource source { get { return GetComponent<AudioSource>(); } }

    public GameObject ProfileButton1;
    public GameObject ProfileButton2;
    public GameObject ProfileButton3;
    public GameObject ReplaceProfile1;
    public GameObject ReplaceProfile2;
    public GameObject ReplaceProfile3;

    [HideInInspector]
    public GameObject saveSlotSelectScreenRef;
    public GameObject menuSetupRef;
    public AudioClip sound;
    public GameObject CharacterCreationScreenGUI;
    public GameObject SaveSlotDeleteScreenGUI;
    public GameObject AnimatedScrollGUI;
    /// <summary>
    /// True when the slot holds a created profile; only when all three are true does
    /// NewGameCheckSaveSlotAvailable show the delete button.
    /// </summary>
    public bool Profile1Full = false;
    public bool Profile2Full = false;
    public bool Profile3Full = false;
    /// <summary>
    /// Stays false until NewGameCheckSaveSlotAvailable finishes, so the OnModifyLocalisationPlayerN
    /// methods do nothing before the slot labels exist.
    /// </summary>
    bool profilesUpdated = false;
    public GameObject LevelUIPackageRef;
    public GameObject languagePanel;
    public InputField inputFieldRef;
    public GameObject spiderAnimated;

    void Start()
    {
        // Must come before the two source lines below, since the property only finds a component
        // once one is attached.
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        // GameObject.Find only returns active objects, so these screens and the panel below must
        // be active in the scene when Start runs; they are shown or hidden only after being found.
        CharacterCreationScreenGUI = GameObject.Find("Character Creation Screen");
        saveSlotSelectScreenRef = GameObject.Find("SaveSlot Select Screen");
        SaveSlotDeleteScreenGUI = GameObject.Find("SaveSlot Delete Screen");

        languagePanel = GameObject.Find("LanguagePanel");
        languagePanel.SetActive(false);
        AnimatedScrollGUI = GameObject.Find("Animated Scroll");

	    // Caps typed profile names at 12 characters.
	    mainInputField.characterLimit = 12;

        CharacterCreationScreenGUI.SetActive(true);
        saveSlotSelectScreenRef.SetActive(true);
        SaveSlotDeleteScreenGUI.SetActive(false);

        menuSetupRef = GameObject.Find("MenuSetup");
        menuSetupRef.GetComponent<Animator>().SetBool("EnterTheDungeon", false);

        GameManagerRef = GameObject.Find("GameManager");

        manager = GameManagerRef.GetComponent<StateManager>();

        deleteProfileButtonRef.gameObject.SetActive(false);

        UIButtonListeners.instance.HideTheCanvas();
        
        //Fading at the start of the game
        UIButtonListeners.instance.Overlay_ImageRef.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        SaveLoad.Load();
        // Leaves Game.current set to the last loaded save; with an empty list it keeps whatever
        // value it had, and the null check below covers the case of none.
        foreach (Game game in SaveLoad.savedGames)
        {
            Game.current = game;
        }

        if(Game.current == null)
        {
            Game.current = new Game();
        }

        // Has to run after Game.current is settled, because it reads every slot row from it.
        NewGameCheckSaveSlotAvailable();

        if (UIButtonListeners.instance.isFaded == true)
        {
            UIButtonListeners.instance.FadeFromBlack();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void PlayButtonSound()
    {
        source.PlayOneShot(sound);
    }

    /// <summary>
    /// Despite the name, this shows the save-slot screen and ShowStartQuitButton hides it;
    /// SaveSlotSelectScreenCancel relies on the hiding one.
    /// </summary>
    public void HideStartQuitButton()
    {
        saveSlotSelectScreenRef.SetActive(true);
    }

    public void ShowStartQuitButton()
    {
        saveSlotSelectScreenRef.SetActive(false);
    }

    public void GoToSetUpState()
    {
        manager.SwitchState(new SetupState(manager));
    }

    public void ShowLanguagePanel()
    {
        languagePanel.SetActive(true);
    }

    public void HideLanguagePanel()
    {
        //Changes the text every time the language panel is closed. 
        languagePanel.SetActive(false);
        // Reapplies the slot labels so they follow the language just picked.
        OnModifyLocalisationPlayer1();
        OnModifyLocalisationPlayer2();
        OnModifyLocalisationPlayer3();
    }

    /// <summary>
    /// A slot still labelled "Player1" gets the translated "Profile 1" term with its Localize
    /// component enabled; a player-chosen name has Localize disabled so the label keeps that name.
    /// </summary>
    public void OnModifyLocalisationPlayer1()
    {
        if (profilesUpdated == true)
        {
            if (Game.current.PlayerData.PlayerArray[0, 0] == "Player1")
            {
                ProfileButton1.GetComponentInChildren<Localize>().enabled = true;
                string translatedText = LocalizationManager.GetTranslation("Profile 1");
                ProfileButton1.GetComponentInChildren<Text>().text = translatedText;
            }
            else
            {
                ProfileButton1.GetComponentInChildren<Localize>().enabled = false;
                return;
            }
        }
    }

    public void OnModifyLocalisationPlayer2()
    {
        if (profilesUpdated == true)
        {
            if (Game.current.PlayerData.PlayerArray[1, 0] == "Player2")
            {
                ProfileButton2.GetComponentInChildren<Localize>().enabled = true;
                string translatedText = LocalizationManager.GetTranslation("Profile 2");
                ProfileButton2.GetComponentInChildren<Text>().text = translatedText;

            }
            else
            {
                ProfileButton2.GetComponentInChildren<Localize>().enabled = false;
                return;
            }
        }
    }

    public void OnModifyLocalisationPlayer3()
    {
        if (profilesUpdated == true)
        {
            if (Game.current.PlayerData.PlayerArray[2, 0] == "Player3")
            {
                ProfileButton3.GetComponentInChildren<Localize>().enabled = true;
                string translatedText = LocalizationManager.GetTranslation("Profile 3");
                ProfileButton3.GetComponentInChildren<Text>().text = translatedText;

            }
            else
            {
                ProfileButton3.GetComponentInChildren<Localize>().enabled = false;
                return;
            }
        }
    }

    /// <summary>
    /// Sets all six slot labels from column 0, then decides per slot what its button does. A slot
    /// counts as empty only when column 0 is the default name and column 1 is "SetUpState": for
    /// example, row {"Player1", "SetUpState"} opens character creation for slot 0, while {"Anna",
    /// "SetUpState"} or {"Player1", "Level2"} counts as full and starts that profile.
    /// </summary>
    public void NewGameCheckSaveSlotAvailable()
    {

        ProfileButton1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
        ProfileButton2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
        ProfileButton3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];

        // The Replace labels mirror the slot buttons and are kept in step by every method that
        // renames a slot.
        ReplaceProfile1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
        ReplaceProfile2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
        ReplaceProfile3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];

        saveSlotSelectScreenRef.SetActive(true);

        if (Game.current.PlayerData.PlayerArray[0, 0] == "Player1" && Game.current.PlayerData.PlayerArray[0, 1] == "SetUpState")
        {
            string translatedText = LocalizationManager.GetTranslation("Profile 1");
            ProfileButton1.GetComponentInChildren<Text>().text = translatedText;

            createProfileButton1Ref = ProfileButton1.GetComponentInChildren<Button>();
            createProfileButton1Ref.onClick.AddListener(() => { CharacterCreationScreen(0); });
            Profile1Full = false;
        }
        else
        {
            ProfileButton1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0,0];
            createProfileButton1Ref = ProfileButton1.GetComponentInChildren<Button>();
            createProfileButton1Ref.onClick.AddListener(() => { StartGamePlayer1(); });
            Profile1Full = true;
        }

        if (Game.current.PlayerData.PlayerArray[1, 0] == "Player2" && Game.current.PlayerData.PlayerArray[1, 1] == "SetUpState")
        {
            string translatedText = LocalizationManager.GetTranslation("Profile 2");
            ProfileButton2.GetComponentInChildren<Text>().text = translatedText;

            createProfileButton2Ref = ProfileButton2.GetComponentInChildren<Button>();
            createProfileButton2Ref.onClick.AddListener(() => { CharacterCreationScreen(1); });
            Profile2Full = false;
        }
        else
        {
            ProfileButton2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
            createProfileButton2Ref = ProfileButton2.GetComponentInChildren<Button>();
            createProfileButton2Ref.onClick.AddListener(() => { StartGamePlayer2(); });
            Profile2Full = true;
        }

        if (Game.current.PlayerData.PlayerArray[2, 0] == "Player3" && Game.current.PlayerData.PlayerArray[2, 1] == "SetUpState")
        {
            string translatedText = LocalizationManager.GetTranslation("Profile 3");
            ProfileButton3.GetComponentInChildren<Text>().text = translatedText;

            createProfileButton3Ref = ProfileButton3.GetComponentInChildren<Button>();
            createProfileButton3Ref.onClick.AddListener(() => { CharacterCreationScreen(2); });
            Profile3Full = false;
            
        }
        else
        {
            ProfileButton3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];
            createProfileButton3Ref = ProfileButton3.GetComponentInChildren<Button>();
            createProfileButton3Ref.onClick.AddListener(() => { StartGamePlayer3(); });
            Profile3Full = true;
        }

        // The delete option appears only when no slot is free; its listener is attached here as
        // the button is shown.
        if(Profile1Full == true && Profile2Full == true && Profile3Full == true)
        {
            deleteProfileButtonRef.onClick.AddListener(() => { SaveSlotDeleteScreen(); });
            deleteProfileButtonRef.gameObject.SetActive(true);
        }

        // From here on, closing the language panel may relabel the slots.
        profilesUpdated = true;


    }

    /// <summary>
    /// Swaps the slot list for the delete list and hides the delete button while that screen is
    /// open.
    /// </summary>
    public void SaveSlotDeleteScreen()
    {
        SaveSlotDeleteScreenGUI.SetActive(true);
        saveSlotSelectScreenRef.SetActive(false);
        deleteProfileButtonRef.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets row 0 to empty-slot values in memory only: default label, "SetUpState", and health
    /// and mana columns 4 and 5 back to "100", while columns 2 and 3 keep their old values. Nothing
    /// here saves; StartGame is the place that calls SaveLoad.Save.
    /// </summary>
    public void DeleteProfile1()
    {
        Game.current.PlayerData.PlayerArray[0, 0] = "Player1";
        Game.current.PlayerData.PlayerArray[0, 1] = "SetUpState";
        Game.current.PlayerData.PlayerArray[0, 4] = "100";
        Game.current.PlayerData.PlayerArray[0, 5] = "100";
        ProfileButton1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];

        createProfileButton1Ref = ProfileButton1.GetComponentInChildren<Button>();
        // Clears the StartGamePlayer1 handler wired earlier, so a click now only opens character
        // creation for slot 0.
        createProfileButton1Ref.onClick.RemoveAllListeners();
        createProfileButton1Ref.onClick.AddListener(() => { CharacterCreationScreen(0); });

        SaveSlotDeleteScreenGUI.SetActive(false);
        saveSlotSelectScreenRef.SetActive(true);
        Profile1Full = false;
    }

    /// <summary>
    /// Same reset as DeleteProfile1, applied to row 1 and the second slot's button.
    /// </summary>
    public void DeleteProfile2()
    {
        Game.current.PlayerData.PlayerArray[1, 0] = "Player2";
        Game.current.PlayerData.PlayerArray[1, 1] = "SetUpState";
        Game.current.PlayerData.PlayerArray[1, 4] = "100";
        Game.current.PlayerData.PlayerArray[1, 5] = "100";
        ProfileButton2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
        
        createProfileButton2Ref = ProfileButton2.GetComponentInChildren<Button>();
        createProfileButton2Ref.onClick.RemoveAllListeners();
        createProfileButton2Ref.onClick.AddListener(() => { CharacterCreationScreen(1); });

        SaveSlotDeleteScreenGUI.SetActive(false);
        saveSlotSelectScreenRef.SetActive(true);
        Profile2Full = false;
    }

    /// <summary>
    /// Same reset as DeleteProfile1, applied to row 2 and the third slot's button.
    /// </summary>
    public void DeleteProfile3()
    {
        Game.current.PlayerData.PlayerArray[2, 0] = "Player3";
        Game.current.PlayerData.PlayerArray[2, 1] = "SetUpState";
        Game.current.PlayerData.PlayerArray[2, 4] = "100";
        Game.current.PlayerData.PlayerArray[2, 5] = "100";
        ProfileButton3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];

        createProfileButton3Ref = ProfileButton3.GetComponentInChildren<Button>();
        createProfileButton3Ref.onClick.RemoveAllListeners();
        createProfileButton3Ref.onClick.AddListener(() => { CharacterCreationScreen(2); });

        SaveSlotDeleteScreenGUI.SetActive(false);
        saveSlotSelectScreenRef.SetActive(true);
        Profile3Full = false;
    }

    public void SaveSlotSelectScreenCancel()
    {
        // Slides the slot panel out and hides the delete button before hiding the slot screen.
        GetComponent<Animator>().SetBool("SaveSlotSlideON", false);
        deleteProfileButtonRef.gameObject.SetActive(false);
        ShowStartQuitButton();
    }
    public void SaveSlotDeleteScreenCancel()
    {
        SaveSlotDeleteScreenGUI.SetActive(false);
        saveSlotSelectScreenRef.SetActive(true);
        // Shows the delete button again, since SaveSlotDeleteScreen hid it on the way in.
        deleteProfileButtonRef.gameObject.SetActive(true);


    }

    /// <summary>
    /// Resets the shared Game.current.Level to starting values (level "0", health and mana "100")
    /// and remembers which slot is being created; the slot's row in PlayerArray is untouched until
    /// a name is confirmed or cancelled.
    /// </summary>
    public void CharacterCreationScreen(int profileNumberUpdate)
    {

        Game.current.Level.name = "SetUpState";
        Game.current.Level.number = "0";
        Game.current.Level.highestLevelNumber = "0";
        Game.current.Level.oliUnlocked = "0";
        Game.current.Level.playerHealth = "100";
        Game.current.Level.manaHealth = "100";
        profileNumber = profileNumberUpdate;
        GetComponent<Animator>().SetBool("Activated", true);

    }

    public void ScrollPaper()
    {
        AnimatedScrollGUI.GetComponent<Animator>().SetBool("ScrollPaper_Activate", true);
    }


    public string AddName(string name)
    {
        return name;
    }

    /// <summary>
    /// Reads the first InputField found under this object, writes the text to column 0 of the
    /// chosen row and updates both labels. Column 1 stays "SetUpState", so after naming slot 0
    /// "Anna" the row reads {"Anna", "SetUpState"}, and once saved the next Start treats that slot
    /// as full and wires it to StartGamePlayer1.
    /// </summary>
    public void CharacterNameUpdated()
    {
        inputFieldCharacterText = this.GetComponentInChildren<InputField>().text;

        if (profileNumber == 0)
        {
            Game.current.PlayerData.PlayerArray[0, 0] = inputFieldCharacterText;
            ProfileButton1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
            ReplaceProfile1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
            // Tells GameData which slot is active, the same value StartGame writes again from
            // profileNumber.
            GameManagerRef.GetComponent<GameData>().playerNumber = 0;
        }
        if (profileNumber == 1)
        {
            Game.current.PlayerData.PlayerArray[1, 0] = inputFieldCharacterText;
            ProfileButton2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
            ReplaceProfile2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
            GameManagerRef.GetComponent<GameData>().playerNumber = 1;
        }
        if (profileNumber == 2)
        {
            Game.current.PlayerData.PlayerArray[2, 0] = inputFieldCharacterText;
            ProfileButton3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];
            ReplaceProfile3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];
            GameManagerRef.GetComponent<GameData>().playerNumber = 2;
        }

        // Brings on the start button once a name is entered.
        GetComponent<Animator>().SetBool("StartButtonSlideOn", true);
    }

    /// <summary>
    /// Puts the chosen row's default label back, rolls the scroll and start-button animations back
    /// and empties the name field.
    /// </summary>
    public void CharacterCreationCancel()
    {
        if (profileNumber == 0)
        {
            Game.current.PlayerData.PlayerArray[0, 0] = "Player1";
            ProfileButton1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
            ReplaceProfile1.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[0, 0];
        }
        if (profileNumber == 1)
        {
            Game.current.PlayerData.PlayerArray[1, 0] = "Player2";
            ProfileButton2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
            ReplaceProfile2.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[1, 0];
        }
        if (profileNumber == 2)
        {
            Game.current.PlayerData.PlayerArray[2, 0] = "Player3";
            ProfileButton3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];
            ReplaceProfile3.GetComponentInChildren<Text>().text = Game.current.PlayerData.PlayerArray[2, 0];
        }
        
        AnimatedScrollGUI.GetComponent<Animator>().SetBool("ScrollPaper_Activate", false);
        GetComponent<Animator>().SetBool("StartButtonSlideOn", false);
        inputFieldRef.text = string.Empty;


    }

    /// <summary>
    /// Loads slot 0 into the StateManager's gameRef.Level using the row layout: column 1 level
    /// name, 2 highest level number, 3 oliUnlocked, 4 player health, 5 mana. Level.number is not
    /// set here, then the menu exit sequence starts.
    /// </summary>
    public void StartGamePlayer1()
    {
        deleteProfileButtonRef.gameObject.SetActive(false);
        profileNumber = 0;
        manager.gameRef.Level.name = Game.current.PlayerData.PlayerArray[0, 1];
        manager.gameRef.Level.highestLevelNumber = Game.current.PlayerData.PlayerArray[0, 2];
        manager.gameRef.Level.oliUnlocked = Game.current.PlayerData.PlayerArray[0, 3];
        manager.gameRef.Level.playerHealth = Game.current.PlayerData.PlayerArray[0, 4];
        manager.gameRef.Level.manaHealth = Game.current.PlayerData.PlayerArray[0, 5];
        GameManagerRef.GetComponent<GameData>().playerNumber = 0;
        GhostDoorOpeningSequence();
    }

    /// <summary>
    /// Same as StartGamePlayer1 for row 1, with profileNumber and playerNumber set to 1.
    /// </summary>
    public void StartGamePlayer2()
    {
        deleteProfileButtonRef.gameObject.SetActive(false);
        profileNumber = 1;
        manager.gameRef.Level.name = Game.current.PlayerData.PlayerArray[1, 1];
        manager.gameRef.Level.highestLevelNumber = Game.current.PlayerData.PlayerArray[1, 2];
        manager.gameRef.Level.oliUnlocked = Game.current.PlayerData.PlayerArray[1, 3];
        manager.gameRef.Level.playerHealth = Game.current.PlayerData.PlayerArray[1, 4];
        manager.gameRef.Level.manaHealth = Game.current.PlayerData.PlayerArray[1, 5];

        GameManagerRef.GetComponent<GameData>().playerNumber = 1;
        GhostDoorOpeningSequence();
    }

    /// <summary>
    /// Same as StartGamePlayer1 for row 2, with profileNumber and playerNumber set to 2.
    /// </summary>
    public void StartGamePlayer3()
    {
        deleteProfileButtonRef.gameObject.SetActive(false);
        profileNumber = 2;
        manager.gameRef.Level.name = Game.current.PlayerData.PlayerArray[2, 1];
        manager.gameRef.Level.highestLevelNumber = Game.current.PlayerData.PlayerArray[2, 2];
        manager.gameRef.Level.oliUnlocked = Game.current.PlayerData.PlayerArray[2, 3];
        manager.gameRef.Level.playerHealth = Game.current.PlayerData.PlayerArray[2, 4];
        manager.gameRef.Level.manaHealth = Game.current.PlayerData.PlayerArray[2, 5];

        GameManagerRef.GetComponent<GameData>().playerNumber = 2;
        GhostDoorOpeningSequence();
    }

    /// <summary>
    /// Plays the menu exit: both music objects must answer a FadeOut message, the slot screen
    /// closes and MenuSetup's animator enters the dungeon.
    /// </summary>
    public void GhostDoorOpeningSequence()
    {
        menuMusicRef.GetComponent<PlayMusic>().SendMessage("FadeOut");
        menuIntroRef.GetComponent<PlayMusic>().SendMessage("FadeOut");
        this.GetComponent<Animator>().SetBool("Activated", false);
        saveSlotSelectScreenRef.SetActive(false);
        menuSetupRef.GetComponent<Animator>().SetBool("EnterTheDungeon", true);
        // Requires an active object tagged "Spider"; FindWithTag returns null otherwise and the
        // next line would throw.
        spiderAnimated = GameObject.FindWithTag("Spider");
        spiderAnimated.GetComponent<Animator>().SetBool("isLeaving", true);
    }

    /// <summary>
    /// Pushes the chosen slot to GameData, resets the panel animations, saves all games, then
    /// switches to SetupState, treating an empty level name as "SetUpState".
    /// </summary>
    public void StartGame()
    {
        GameManagerRef.GetComponent<GameData>().playerNumber = profileNumber;
        GetComponent<Animator>().SetBool("Activated", false);
        GetComponent<Animator>().SetBool("SaveSlotSlideON", false);
        SaveLoad.Save();
        if (Game.current.Level.name == string.Empty)
        {
            Game.current.Level.name = "SetUpState";
        }

        manager.SwitchState(new SetupState(manager));



    }
    

    /// <summary>
    /// Switches to SetupState only when the current level name is "SetUpState"; any other name
    /// leaves the state unchanged.
    /// </summary>
    private void FindLevel()
    {
        if (Game.current.Level.name == "SetUpState")
        {
            manager.SwitchState(new SetupState(manager));

        }
        
    }

    public void Quit()
    {
        Application.Quit();
    }
}
