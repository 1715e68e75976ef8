/*
 * Drives the game from boot to end credits through text commands given to PlayerProgram.Execute:
 * clicks, typing, key presses, sent messages and waits. It then checks scenes, labels, the tagged
 * player and the save file. xUnit builds a new instance for each test, so every test starts from
 * the Boot in the constructor. Restart mimics a relaunch on the same save folder, so what the menu
 * shows after it can come only from disk. SavedSlot reloads the file and returns one profile row.
 * CreateProfile and StartLevel1 chain the menu steps that later tests build on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The runs a new player makes from the start, typed as the player program's commands.</summary>
public class PlayerProgramTests : WorldTest
{
    public PlayerProgramTests() { PlayerProgram.Boot(); }

    /// <summary>
    /// Commands run in the given order, and each one acts on the state left by the one before.
    /// </summary>
    static void Do(params string[] lines) { foreach (string line in lines) PlayerProgram.Execute(line); }
    static GameObject Find(string path) { return PlayerProgram.Find(path); }
    /// <summary>
    /// The text comes from the first Text component found on the object or under it, so the
    /// button's own label is read wherever it sits in the hierarchy.
    /// </summary>
    static string Label(string path) { return Find(path).GetComponentInChildren<Text>().text; }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }
    /// <summary>
    /// The player is looked up by tag on every read, so after quitting to the menu it is null, as
    /// the quit and credits tests expect.
    /// </summary>
    static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

    /// <summary>
    /// Returns columns 0 to 5 of one row of the newest saved game. The asserts read column 0 as the
    /// name, 1 as the state name, 2 as the level number, and 4 and 5 as health and mana; the Prop
    /// tests tie column 5 to mana.
    /// </summary>
    static string[] SavedSlot(int slot)
    {
        SaveLoad.Load();
        // Last() is taken so the newest game is read, whatever the list already held before Load.
        Game last = SaveLoad.savedGames.Last();
        return Enumerable.Range(0, 6).Select(i => last.PlayerData.PlayerArray[slot, i]).ToArray();
    }

    /// <summary>The program started again on the same save folder.</summary>
    void Restart()
    {
        StandIn.Reset();
        // The path is set after the reset so the Boot that follows reads the folder the earlier
        // run wrote.
        StandIn.PersistentDataPath = dataPath;
        // Emptying the list and Game.current leaves nothing in memory, so anything the menu shows
        // next must come from the file.
        SaveLoad.savedGames = new List<Game>();
        Game.current = null;
        PlayerProgram.Boot();
    }

    /// <summary>
    /// Opens the creation screen from the given slot, types the name, confirms and starts, then
    /// sends CallStartGame; the asserts at 79 and 80 show this ends in Level_Select with the name
    /// saved.
    /// </summary>
    static void CreateProfile(string slotButton, string name)
    {
        Do("click " + slotButton,
           "type \"Character Creation Screen/InputField\" " + name,
           "click Character Creation Screen/OKButton",
           "click Character Creation Screen/StartButton",
           "send MenuSetup CallStartGame");
    }

    /// <summary>
    /// Creates Ann in slot 1 and starts Level1; the half second of waiting is enough for the later
    /// tests to find a Player in the level.
    /// </summary>
    static void StartLevel1()
    {
        CreateProfile("ProfileButton1", "Ann");
        Do("click Level1", "click StartGameButton", "wait 0.5");
    }

    [Fact]
    public void TheMenuShowsTheThreeSlotsFromTheSaveFile()
    {
        Assert.Equal("SceneMenu", Scene);
        Assert.Equal(new[] { "Profile 1", "Profile 2", "Profile 3" }, new[] { 1, 2, 3 }.Select(n => Label("ProfileButton" + n)));
        Assert.False(Find("SaveSlot Select Screen/DeleteButton").activeInHierarchy);

        // Row index 1 is written and shows up on ProfileButton2, so row n maps to button n+1.
        Game.current = new Game();
        Game.current.PlayerData.PlayerArray[1, 0] = "Bob";
        SaveLoad.Save();
        Restart();

        Assert.Equal(new[] { "Profile 1", "Bob", "Profile 3" }, new[] { 1, 2, 3 }.Select(n => Label("ProfileButton" + n)));
        // After the relaunch, the object tagged GameManager is the one StateManager.manager sits
        // on.
        Assert.Same(StateManager.manager.gameObject, GameObject.FindWithTag("GameManager"));
    }

    [Fact]
    public void ProfilesAreCreatedCutCancelledStartedAndDeleted()
    {
        Do("click ProfileButton1");
        Assert.True(Find("GUI_Canvas").GetComponent<Animator>().GetBool("Activated"));
        // Typing Maximilianus_Rex leaves only Maximilianus on the button.
        Do("type \"Character Creation Screen/InputField\" Maximilianus_Rex", "click Character Creation Screen/OKButton");
        Assert.Equal("Maximilianus", Label("ProfileButton1"));
        Do("click Character Creation Screen/CancelButton");
        // Cancel restores Player1, not the Profile 1 text a fresh menu shows.
        Assert.Equal("Player1", Label("ProfileButton1"));

        CreateProfile("ProfileButton1", "Ann");
        Assert.Equal("Level_Select", Scene);
        Assert.Equal("Ann", SavedSlot(0)[0]);
        Assert.True(Find("Level1").activeInHierarchy);
        // A new profile has only the first level's button active.
        Assert.False(Find("Level2").activeInHierarchy);

        Restart();
        Assert.Equal("Ann", Label("ProfileButton1"));
        // A slot that already holds a profile skips the creation screen, and playerNumber records
        // it as index 0.
        Do("click ProfileButton1", "send MenuSetup CallStartGame");
        Assert.Equal("Level_Select", Scene);
        Assert.Equal(0, StateManager.manager.GetComponent<GameData>().playerNumber);

        Game.current = new Game();
        for (int slot = 0; slot < 3; slot++) Game.current.PlayerData.PlayerArray[slot, 0] = "Hero" + slot;
        SaveLoad.Save();
        Restart();
        // After all three rows are filled, deleting slot 2 resets its label to Player2, and
        // clicking it opens the creation screen again.
        Do("click SaveSlot Select Screen/DeleteButton", "click ReplaceProfile2");
        Assert.Equal("Player2", Label("ProfileButton2"));
        Do("click ProfileButton2");
        Assert.True(Find("GUI_Canvas").GetComponent<Animator>().GetBool("Activated"));
    }

    [Fact]
    public void Level1LoadsThroughTheLoadingSceneAndSaves()
    {
        CreateProfile("ProfileButton1", "Ann");
        Do("click Level1", "click StartGameButton");
        var bar = new List<float>();
        // The 120-frame cap ends the loop even if the scene never arrives, so a stuck load fails
        // the asserts instead of hanging the run.
        for (int frame = 0; frame < 120 && Scene != "TheKeep_Entrance"; frame++)
        {
            // The slider is sampled only while the loading scene is active; the last sample must
            // be 1.
            if (Scene == "Loading_Scene") bar.Add(Find("Loading_Slider_Manager/Slider").GetComponent<Slider>().value);
            StandIn.Step(PlayerProgram.FrameTime);
        }

        Assert.NotEmpty(bar);
        Assert.Equal(1f, bar.Last());
        Assert.Equal("TheKeep_Entrance", Scene);
        Assert.Equal("PlayStateScene1", PlayerProgram.State());
        // This is the same start point that the PlayStateScene1 test in PlayerTests asserts.
        Assert.Equal(new Vector3(-2, 6.5f, -10), Player.transform.position);
        // The state name is saved both in row column 1 and in Level.name.
        Assert.Equal("PlayStateScene1", SavedSlot(0)[1]);
        Assert.Equal("PlayStateScene1", SaveLoad.savedGames.Last().Level.name);
    }

    [Fact]
    public void PauseThenQuitWithAndWithoutSaving()
    {
        StartLevel1();
        Do("key Escape");
        Assert.True(Find("Canvas/PausePanel").activeInHierarchy);
        // The pause panel stops time, checked through a timeScale of 0.
        Assert.Equal(0f, Time.timeScale);
        // The 30 damage taken here gives the 70 checked after the saving quit: 100 - 30 = 70.
        Do("click PausePanel/ContinueButton", "send Player DecrementHealthHeavy 30", "click MainGUI/PauseButton");
        Assert.True(Find("Canvas/PausePanel").activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
        Do("click PausePanel/QuitButton", "key Escape");
        // Escape on the quit warning closes it.
        Assert.False(Find("Canvas/QuitWarning").activeInHierarchy);

        Do("key Escape", "click PausePanel/QuitButton", "click QuitWarning/QuitSaveButton", "wait 1.5");
        Assert.Equal("SceneMenu", Scene);
        Assert.Null(Player);
        // Columns 4 and 5 hold health 70 and mana 100 as strings.
        Assert.Equal(new[] { "70", "100" }, SavedSlot(0).Skip(4));

        Do("click ProfileButton1", "send MenuSetup CallStartGame", "click Level1", "click StartGameButton", "wait 0.5");
        Assert.Equal(70, Player.GetComponent<HealthManager>().playerHealth);
        // The further 20 damage is dropped by quitting without saving, so column 4 still reads 70,
        // and time runs again.
        Do("send Player DecrementHealthHeavy 20", "click MainGUI/PauseButton", "click PausePanel/QuitButton",
           "click QuitWarning/QuitNoSaveButton", "wait 0.5");
        Assert.Equal("SceneMenu", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("70", SavedSlot(0)[4]);
    }

    [Fact]
    public void TheLevelMapWalksTheElfAndLoadsTheNextLevel()
    {
        StartLevel1();
        // Store 2 sets the next level for the map, so the map walks to Level2.
        Do("send GameManager Store 2", "send GameManager LoadLevelShow");
        Assert.Equal("Level_Show_Map_Scene", Scene);
        var elf = (RectTransform)Find("LevelShow_Canvas/Elf_Icon").transform;
        Do("wait 0.4");
        // At 0.4 s the elf is on its way between x 1 and 99; by 1.2 s it has reached 99 to 100.
        Assert.InRange(elf.anchoredPosition.x, 1f, 99f);
        Do("wait 0.8");
        Assert.InRange(elf.anchoredPosition.x, 99f, 100f);
        Assert.True(Find("LevelShow_Canvas/Level2").activeInHierarchy);

        Do("wait 1.5");
        Assert.Equal("TheKeep_1", Scene);
        Assert.Equal("PlayStateScene2", PlayerProgram.State());
        // The map loads TheKeep_1 under PlayStateScene2 and saves that state name.
        Assert.Equal("PlayStateScene2", SavedSlot(0)[1]);
    }

    [Fact]
    public void TheLastLevelsShowOnTheLevelMapAndTheLevelSelect()
    {
        StartLevel1();
        // Level 25 is loaded first, then 26 is stored, so the map shows the last levels and the
        // elf stops on the Level26 marker.
        Do("send GameManager LoadLevel 25", "wait 1", "send GameManager Store 26", "send GameManager LoadLevelShow", "wait 1.2");
        Assert.True(Find("LevelShow_Canvas/Level26").activeInHierarchy);
        Assert.Equal(((RectTransform)Find("LevelShow_Canvas/Level26").transform).anchoredPosition,
                     ((RectTransform)Find("LevelShow_Canvas/Elf_Icon").transform).anchoredPosition);
        Do("wait 1.5");
        Assert.Equal("Escape_Hags_Castle", Scene);
        // Level 26 plays in Escape_Hags_Castle, and column 2 keeps the number 26.
        Assert.Equal("26", SavedSlot(0)[2]);

        Do("key Escape", "click PausePanel/QuitButton", "click QuitWarning/QuitSaveButton", "wait 1.5",
           "click ProfileButton1", "send MenuSetup CallStartGame");
        Assert.Equal("Level_Select", Scene);
        // After a saving quit and re-entry, the level select puts the elf on Level26, and Start
        // resumes PlayStateScene26.
        Assert.Equal(((RectTransform)Find("LevelSelect_Canvas/Level26").transform).anchoredPosition,
                     ((RectTransform)Find("LevelSelect_Canvas/Elf_Icon").transform).anchoredPosition);
        Do("click StartGameButton", "wait 1");
        Assert.Equal("PlayStateScene26", PlayerProgram.State());
    }

    [Fact]
    public void TheEndCreditsPlayAndReturnToTheStart()
    {
        StartLevel1();
        // Storing 27 leads from the map to End_Credits, with the player parented under Ship and
        // the Elf_Actor rowing.
        Do("send GameManager Store 27", "send GameManager LoadLevelShow", "wait 3");
        Assert.Equal("End_Credits", Scene);
        Assert.Equal("PlayStateEndCredits", PlayerProgram.State());
        Assert.Equal("Ship", Player.transform.parent.name);
        Assert.True(Find("Elf_Actor").GetComponent<Animator>().GetBool("isRowing"));

        // After 46 s of credits the game is back in the menu with no player, and Ann's profile is
        // still there.
        Do("wait 46");
        Assert.Equal("SceneMenu", Scene);
        Assert.Null(Player);
        Assert.Equal("Ann", Label("ProfileButton1"));
    }
}
