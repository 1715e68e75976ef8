/*
 * Keeps one persistent game manager that holds the active game state, the player object, and
 * camera and canvas references. Update and OnGUI forward to the current IStateBase, which other
 * code replaces through SwitchState. LoadLevel maps a level number to a scene name and hands it to
 * ASyncLoadingManager, while SwitchLevel maps the same numbers to play states. The quit and
 * lost-scene paths write health, mana and the Oli flag into the current player's row of
 * PlayerArray, save, destroy the player and switch state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Code.Interfaces;
using Assets.Code.States;

public class StateManager : MonoBehaviour
{
    /// <summary>
    /// Null until SwitchState is first called; Update and OnGUI skip it while it is null.
    /// </summary>
    private IStateBase activeState;
    /// <summary>
    /// Static reference to the first instance that ran Awake, used across the game.
    /// </summary>
    public static StateManager manager;

    public GameObject CanvasRef;
    public GameObject CanvasLookaroundRef;
    public GameObject Camera_PlayerViewRef;
    public GameObject Camera_RotatingVersionRef;
    public GameObject PausePanelRef;
    public GameObject Player;
    public GameObject LevelUIPackageRef;

    public Vector3 startPosition;
    public Vector3 playerPosition;
    public Quaternion playerRotation = new Quaternion();
    public bool isPaused;

    public Game gameRef;
    public GameData gameDataRef;

    public string levelName;
    public int nextLevelNumber;
    /// <summary>
    /// True once LoadLevel has started a load; this class never sets it back to false.
    /// </summary>
    public bool isLoading;
    public bool isOliUnlocked;


    /// <summary>
    /// Singleton setup: the first instance is kept across scene loads, and any later copy, such as
    /// one in a reloaded scene, is destroyed at once so manager keeps pointing at the first.
    /// </summary>
    void Awake()
    {
        if (manager == null)
        {
            manager = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        // If no object tagged Player exists yet, the camera references stay unset until
        // CreateThePlayer fills them.
        gameDataRef = GetComponent<GameData>();

        isPaused = false;
        levelName = "Not Set";

        Player = GameObject.FindWithTag("Player");
        LevelUIPackageRef = GameObject.FindWithTag("LevelUIPackage");
        if (Player != null)
        {
            Camera_PlayerViewRef = ActionDetector.instance.Camera_PlayerView;
            Camera_RotatingVersionRef = ActionDetector.instance.Camera_RotatingVersion;
        }
    }

    void Update()
    {
        // gameRef is refreshed every frame, so it follows whatever Game.current holds.
        gameRef = Game.current;

        if (activeState != null)
        {
            activeState.StateUpdate();
        }

        if (Player != null)
        {
            // A player with no parent is put back under this persistent object, which keeps it
            // across scene loads; a player parented elsewhere, such as to the end-credits ship, is
            // left alone.
            if (Player.transform.parent == null)
            {
                Player.transform.parent = this.transform;
            }
        }
    }


    void OnGUI()
    {
        if (activeState != null)
        {
            activeState.ShowIt();
        }
    }

    /// <summary>
    /// Only swaps the reference; the new state's StateUpdate and ShowIt run from the next Update
    /// and OnGUI.
    /// </summary>
    public void SwitchState(IStateBase newState)
    {
        activeState = newState;
    }

    public void Restart()
    {
        // The persistent object is destroyed first so it is not carried into the reloaded scene 0.
        Destroy(this.gameObject);
        SceneManager.LoadScene(0);
    }

    public void LoadLostScene()
    {
        // Health is reset to the maximum before saving, so the saved row starts full after a loss.
        // Column 3 holds the Oli flag, 4 health and 5 mana, all stored as strings.
        Game.current.Level.playerHealth = HealthManager.instance.maximumHealth.ToString();//reset health
        HealthManager.instance.SetHealthSliderColor();
        string manaString = HealthManager.instance.manaHealth.ToString();
        // playerNumber, read from GameData on this object, picks the row of PlayerArray written
        // below.
        int playerNumber = GetComponent<GameData>().playerNumber;
        Game.current.PlayerData.PlayerArray[playerNumber, 4] = Game.current.Level.playerHealth;
        Game.current.PlayerData.PlayerArray[playerNumber, 5] = manaString;
        Game.current.PlayerData.PlayerArray[playerNumber, 3] = Game.current.Level.oliUnlocked;
        SaveLoad.Save();
        // The save happens before the player is destroyed and the lost state begins.
        Destroy(Player);
        SwitchState(new LostStateScene1(manager));
    }

    /// <summary>
    /// AddOli and HideOli keep ActionDetector's oliUnlocked equal to isOliUnlocked and show or hide
    /// the magic arms to match.
    /// </summary>
    public void AddOli()
    {
        ActionDetector.instance.ShowMagicArms();
        ActionDetector.instance.oliUnlocked = true;
        isOliUnlocked = true;

    }

    public void HideOli()
    {
        ActionDetector.instance.HideMagicArms();
        ActionDetector.instance.oliUnlocked = false;
        isOliUnlocked = false;
    }

    public void ButtonCameraPan() // This is the library method used in the UI component onClick execution
    {
        // Tests the camera object's activeSelf but switches only its Camera and TouchAimCamera
        // components, so the object itself stays active.
        if (Camera_PlayerViewRef.activeSelf)
        {
            Camera_PlayerViewRef.GetComponent<Camera>().enabled = false;
            Camera_RotatingVersionRef.GetComponent<Camera>().enabled = true;
            Camera_RotatingVersionRef.GetComponent<TouchAimCamera>().enabled = true;
        }

    }
    public void ButtonCameraPanReturn() // This is the library method used in the UI component onClick execution
    {
        if (Camera_RotatingVersionRef.activeSelf)
        {
            Camera_PlayerViewRef.GetComponent<Camera>().enabled = true;
            Camera_RotatingVersionRef.SendMessage("ResetTouchAimCamera");
            Camera_RotatingVersionRef.GetComponent<Camera>().enabled = false;
            Camera_RotatingVersionRef.GetComponent<TouchAimCamera>().enabled = false;
        }
    }



    public void DisableCanvasButtons() // This is the library method used in the UI component onClick execution
    {
        // Turning off blocksRaycasts stops clicks from reaching the canvas; the keyboard flags are
        // switched off too, but only while a player exists.
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = false;
        if (manager.Player != null)
        {
            CharController.instance.keysEnabled = false;
            ActionDetector.instance.keysEnabled = false;
        }
    }

    public void EnableCanvasButtons() // This is the library method used in the UI component onClick execution
    {
        // Undoes DisableCanvasButtons, with the same player check guarding the keyboard flags.
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = true;
        if (manager.Player != null)
        {
            CharController.instance.keysEnabled = true;
            ActionDetector.instance.keysEnabled = true;
        }
    }



    public void HideTheCanvas()
    {
        // Hides both canvases through alpha and input flags rather than deactivating them, turns
        // off the player camera and deactivates the pause panel.
        Camera_PlayerViewRef.GetComponent<Camera>().enabled = false;
        CanvasRef.GetComponent<CanvasGroup>().alpha = 0;
        CanvasRef.GetComponent<CanvasGroup>().interactable = false;
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = false;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().alpha = 0;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().interactable = false;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().blocksRaycasts = false;
        PausePanelRef.SetActive(false);
    }

    public void ShowTheCanvas()
    {
        // Restores everything HideTheCanvas turned off except the pause panel, which stays
        // inactive.
        Camera_PlayerViewRef.GetComponent<Camera>().enabled = true;
        CanvasRef.GetComponent<CanvasGroup>().alpha = 1;
        CanvasRef.GetComponent<CanvasGroup>().interactable = true;
        CanvasRef.GetComponent<CanvasGroup>().blocksRaycasts = true;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().alpha = 1;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().interactable = true;
        CanvasLookaroundRef.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void QuitGame()
    {
        // Without a player nothing is saved, but the state still returns to BeginState.
        if (Player != null)
        {
            // Unlike LoadLostScene, this stores the current health, not the maximum.
            string healthString = HealthManager.instance.playerHealth.ToString();
            string manaString = HealthManager.instance.manaHealth.ToString();
            int playerNumber = GetComponent<GameData>().playerNumber;
            Game.current.PlayerData.PlayerArray[playerNumber, 4] = healthString;
            Game.current.PlayerData.PlayerArray[playerNumber, 5] = manaString;
            Game.current.PlayerData.PlayerArray[playerNumber, 3] = Game.current.Level.oliUnlocked;
            SaveLoad.Save();
            Destroy(Player);
        }
        SwitchState(new BeginState(manager));
    }

    public void QuitNoSave()
    {
        // QuitNoSave destroys the player without saving, while QuitToMenu leaves the player in
        // place; both go to BeginState.
        Destroy(Player);
        SwitchState(new BeginState(manager));
    }

    public void QuitToMenu()
    {
        SwitchState(new BeginState(manager));
    }


    public void CreateThePlayer(Vector3 startPosition, Quaternion startRotation)
    {
        // Does nothing if a player already exists, so repeated calls create only one.
        if (manager.Player == null)
        {
            manager.Player = Instantiate(Resources.Load("Player", typeof(GameObject))) as GameObject;
            // Named as the prefab, so that "GameManager/Player/..." finds it (GetCameraForLookAround).
            manager.Player.name = "Player";
            manager.Player.transform.parent = this.gameObject.transform;
            manager.Player.transform.position = startPosition;
            manager.Player.transform.rotation = startRotation;

            // Both camera references are fetched again for the new player, replacing any left from
            // an earlier one.
            Camera_PlayerViewRef = ActionDetector.instance.Camera_PlayerView;
            Camera_RotatingVersionRef = ActionDetector.instance.Camera_RotatingVersion;

            Camera_PlayerViewRef.GetComponent<Camera>().enabled = true;
            Camera_RotatingVersionRef.GetComponent<Camera>().enabled = false;
        }
    }


    public void SaveOliState()
    {
        // Marks Oli unlocked as "1" in the level data and copies that into column 3 of the current
        // player's row before saving.
        Game.current.Level.oliUnlocked = "1";
        Game.current.PlayerData.PlayerArray[(manager.GetComponent<GameData>().playerNumber), 3] = Game.current.Level.oliUnlocked;
        SaveLoad.Save();
    }


    public void LoadLevel(int levelNumber)
    {
        // A call made while isLoading is true does nothing, so repeated requests cannot start a
        // second load.
        if (!isLoading)
        {
            isLoading = true;
            // Numbers 1 to 27 choose a scene name, and any other number leaves levelName as it
            // was, which is "Not Set" after Start. For example, LoadLevel(27) sets "End_Credits"
            // and passes 27 as the position number.
            switch (levelNumber)
            {
                case 1:
                    levelName = "TheKeep_Entrance";
                    break;
                case 2:
                    levelName = "TheKeep_1";
                    break;
                case 3:
                    levelName = "TheKeep_2";
                    break;
                case 4:
                    levelName = "TheDungeon_1";
                    break;
                case 5:
                    levelName = "TheDungeon_2";
                    break;
                case 6:
                    levelName = "TheDungeon_3";
                    break;
                case 7:
                    levelName = "TheBailey_1";
                    break;
                case 8:
                    levelName = "Castle_Walls_1";
                    break;
                case 9:
                    levelName = "TheWineCellar";
                    break;
                case 10:
                    levelName = "TheWineCellar_2";
                    break;
                case 11:
                    levelName = "TheWineCellar_3";
                    break;
                case 12:
                    levelName = "TheWatchTower_1";
                    break;
                case 13:
                    levelName = "TheGarden_2";
                    break;
                case 14:
                    levelName = "Castle_Walls_2";
                    break;
                case 15:
                    levelName = "TheGarden_Roof";
                    break;
                case 16:
                    levelName = "The_Kitchens_1";
                    break;
                case 17:
                    levelName = "The_Kitchens_2";
                    break;
                case 18:
                    levelName = "The_Great_Hall1";
                    break;
                case 19:
                    levelName = "The_Library";
                    break;
                case 20:
                    levelName = "Hags_Tower_1";
                    break;
                case 21:
                    levelName = "Hags_Tower_2";
                    break;
                case 22:
                    levelName = "Hags_Rooms";
                    break;
                case 23:
                    levelName = "Hags_Rooms_2";
                    break;
                case 24:
                    levelName = "The_Aery";
                    break;
                case 25:
                    levelName = "Hags_Tower_3";
                    break;
                case 26:
                    levelName = "Escape_Hags_Castle";
                    break;
                case 27:
                    levelName = "End_Credits";
                    break;
            }
            if (Player != null)
            {
                // A current player is destroyed before the new scene loads.
                Destroy(Player);
            }
            // The loader receives both the scene name and the raw level number.
            ASyncLoadingManager.instance.levelNameString = levelName;
            ASyncLoadingManager.instance.positionSwitchNumber = levelNumber;
            ASyncLoadingManager.instance.LoadScene();
            UIButtonListeners.instance.ShowTheCanvas();
            // Unity's bool test on the instance is false when it is null or destroyed, so the flag
            // is set only while a HealthManager is alive.
            if (HealthManager.instance)
            {
                HealthManager.instance.isHealthReset = true;
            }

        }
    }

    /// <summary>
    /// Loads the end credits as LoadLevel(27) would, but skips the isLoading guard, does not set
    /// levelName and does not destroy the player.
    /// </summary>
    public void LoadEndCredits()
    {
        ASyncLoadingManager.instance.levelNameString = "End_Credits";
        ASyncLoadingManager.instance.positionSwitchNumber = 27;
        ASyncLoadingManager.instance.LoadScene();
        UIButtonListeners.instance.ShowTheCanvas();
        if (HealthManager.instance)
        {
            HealthManager.instance.isHealthReset = true;
        }
    }

    public void Store(int thisNextLevelNumber)
    {
        nextLevelNumber = thisNextLevelNumber;
    }

    public void PlayFirstLevel()
    {
        LoadLevel(1);
    }

    /// <summary>
    /// Goes on at a saved state name: "PlayStateSceneN" loads level N, any other name (such as
    /// "SetUpState") opens the level select.
    /// </summary>
    public void ContinueLevel(string stateName)
    {
        // The suffix must be a whole number: "PlayStateScene3" loads level 3, while any other
        // suffix makes int.Parse throw a FormatException.
        if (stateName.StartsWith("PlayStateScene")) LoadLevel(int.Parse(stateName.Substring("PlayStateScene".Length)));
        else SwitchState(new SetupState(manager));
    }


    public void LoadLevelShow()
    {
        // Unlike LoadLevel, this loads the map scene directly through SceneManager rather than
        // ASyncLoadingManager, after removing the player and activating the level-show object.
        if (Player != null)
        {
            Destroy(Player);
        }
        UIButtonListeners.instance.LevelShowRef.SetActive(true);
        SceneManager.LoadScene("Level_Show_Map_Scene");
    }

    public void SwitchLevel(int levelNumber)
    {
        // Maps level numbers to play states: 0 and 1 both give PlayStateScene1, 27 gives
        // PlayStateEndCredits, and any other number leaves the state unchanged.
        switch (levelNumber)
        {
            case 0:
                SwitchState(new PlayStateScene1(manager));
                break;
            case 1:
                SwitchState(new PlayStateScene1(manager));
                break;
            case 2:
                SwitchState(new PlayStateScene2(manager));
                break;
            case 3:
                SwitchState(new PlayStateScene3(manager));
                break;
            case 4:
                SwitchState(new PlayStateScene4(manager));
                break;

            case 5:
                SwitchState(new PlayStateScene5(manager));
                break;
            case 6:
                SwitchState(new PlayStateScene6(manager));
                break;
            case 7:
                SwitchState(new PlayStateScene7(manager));
                break;
            case 8:
                SwitchState(new PlayStateScene8(manager));
                break;
            case 9:
                SwitchState(new PlayStateScene9(manager));
                break;
            case 10:
                SwitchState(new PlayStateScene10(manager));
                break;
            case 11:
                SwitchState(new PlayStateScene11(manager));
                break;
            case 12:
                SwitchState(new PlayStateScene12(manager));
                break;
            case 13:
                SwitchState(new PlayStateScene13(manager));
                break;
            case 14:
                SwitchState(new PlayStateScene14(manager));
                break;
            case 15:
                SwitchState(new PlayStateScene15(manager));
                break;
            case 16:
                SwitchState(new PlayStateScene16(manager));
                break;
            case 17:
                SwitchState(new PlayStateScene17(manager));
                break;
            case 18:
                SwitchState(new PlayStateScene18(manager));
                break;
            case 19:
                SwitchState(new PlayStateScene19(manager));
                break;
            case 20:
                SwitchState(new PlayStateScene20(manager));
                break;
            case 21:
                SwitchState(new PlayStateScene21(manager));
                break;
            case 22:
                SwitchState(new PlayStateScene22(manager));
                break;
            case 23:
                SwitchState(new PlayStateScene23(manager));
                break;
            case 24:
                SwitchState(new PlayStateScene24(manager));
                break;
            case 25:
                SwitchState(new PlayStateScene25(manager));
                break;
            case 26:
                SwitchState(new PlayStateScene26(manager));
                break;
            case 27:
                SwitchState(new PlayStateEndCredits(manager));
                break;

        }
    }
}
