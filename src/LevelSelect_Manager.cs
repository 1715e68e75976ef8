/*
 * Drives the level-select screen. On start it loads the saved games, reads the current level name
 * from StateManager, turns that name into a 1-based position and a title, shows only the buttons
 * up to the highest level reached, and places the elf icon on the current button. Level buttons
 * call the ShowLevel methods, which set positionNumber and move the icon through UpdateLevel. The
 * start buttons then send that number to StateManager in a LoadLevel message. positionNumber is
 * the shared state that ties these steps together, and one is subtracted from it only when
 * indexing LevelGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect_Manager : MonoBehaviour
{
    public string GameNameRef;
    public GameObject MainCameraRef;
    public GameObject StartGameButton;
    /// <summary>
    /// Level number of the selected level: 1 to 25, or 26 for the end credits. Start and the
    /// ShowLevel methods set it, and the LoadLevel messages send it unchanged.
    /// </summary>
    public int positionNumber;
    public bool unlockLevels;
    public string levelNameTitle;
    /// <summary>
    /// Level buttons are looked up by level number minus one, so this must hold a button for every
    /// level that can be chosen: positions 1 to 25 and the end credits (26).
    /// </summary>
    public LevelButtonGroup [] LevelGroup = new LevelButtonGroup[26];
    public LevelSpriteGroup [] SpriteGroup = new LevelSpriteGroup[24];
    /// <summary>
    /// Count of buttons shown from the start of LevelGroup. SetBooleans parses it from the save's
    /// string field, and UnlockLevels sets it to LevelGroup.Length.
    /// </summary>
    public int highestLevelNumberAsInt;
    private string currentFancyLevelName;
    public GameObject ElfIcon;





    /// <summary>
    /// The name-to-position mapping must run before PutElfIcon, because PutElfIcon indexes
    /// LevelGroup with positionNumber.
    /// </summary>
    void Start()
    {
        // load files
        SaveLoad.Load();

        // set up the data 
        foreach (Game game in SaveLoad.savedGames)
        {
            // Each pass overwrites Game.current, so it ends as the last entry in savedGames. With
            // an empty list, Game.current keeps the value it already had.
            Game.current = game;
        }


        // find the object
        MainCameraRef = GameObject.Find("Main Camera");

        // The name is matched exactly and case-sensitively against the scene names below, e.g.
        // "PlayStateScene7" gives position 7, "The Bailey".
        GameNameRef = StateManager.manager.gameRef.Level.name;

         // GameObject.Find returns only active objects, and returns null if no active "Elf_Icon"
         // exists.
         ElfIcon =  GameObject.Find ("Elf_Icon");

   



        // "SetUpState", the starting level in a new PlayerData, maps to position 1, so a new game
        // opens with the first level selected. If no name below matches, positionNumber and
        // levelNameTitle keep whatever values they already held.
        if (GameNameRef == "SetUpState")
        {
            levelNameTitle = "The Watch Tower";
            positionNumber = 1;
            

        }


        if (GameNameRef == "PlayStateScene1")
        {
            levelNameTitle = "The Watch Tower";
                     positionNumber = 1;
        }


        if (GameNameRef == "PlayStateScene2")
        {
            levelNameTitle = "Barracks";
                   positionNumber = 2;
        }


        if (GameNameRef == "PlayStateScene3")
        {
            levelNameTitle = "Guard House";
                   positionNumber = 3;
        }


        if (GameNameRef == "PlayStateScene4")
        {
            levelNameTitle = "Hags Prison";
                   positionNumber = 4;
        }

        if (GameNameRef == "PlayStateScene5")
        {
            levelNameTitle = "The Dungeon";
                    positionNumber = 5;
        }

        if (GameNameRef == "PlayStateScene6")
        {
            levelNameTitle = "The Ramparts";
                positionNumber = 6;
        }


        if (GameNameRef == "PlayStateScene7")
        {
            levelNameTitle = "The Bailey";
                 positionNumber = 7;
        }


        if (GameNameRef == "PlayStateScene8")
        {
            levelNameTitle = "Parapet Walk";
                 positionNumber = 8;
        }

        if (GameNameRef == "PlayStateScene9")
        {
            levelNameTitle = "The Store Rooms";
                   positionNumber = 9;
        }


        if (GameNameRef == "PlayStateScene10")
        {
            levelNameTitle = "The Outhouse";
                    positionNumber = 10;
        }


        if (GameNameRef == "PlayStateScene11")
        {
            levelNameTitle = "The Cellar";
                      positionNumber = 11;
        }


        if (GameNameRef == "PlayStateScene12")
        {
            levelNameTitle = "The Keep";
                    positionNumber = 12;
           
        }


        if (GameNameRef == "PlayStateScene13")
        {
            levelNameTitle = "The Garden";
                      positionNumber = 13;
        }

        if (GameNameRef == "PlayStateScene14")
        {
            levelNameTitle = "The Barbican";
                  positionNumber = 14;
        }

        if (GameNameRef == "PlayStateScene15")
        {
            levelNameTitle = "The Maze";
            positionNumber = 15;
        }


        if (GameNameRef == "PlayStateScene16")
        {
            levelNameTitle = "The Cloister";
                 
                 positionNumber = 16;
        }


        if (GameNameRef == "PlayStateScene17")
        {
            levelNameTitle = "The Kitchens";
                  positionNumber = 17;
        }


        if (GameNameRef == "PlayStateScene18")
        {
            levelNameTitle = "The Great Hall";
                  positionNumber = 18;
        }


        if (GameNameRef == "PlayStateScene19")
        {
            levelNameTitle = "The Library";
                    positionNumber = 19;
        }


        if (GameNameRef == "PlayStateScene20")
        {
            levelNameTitle = "The Tower";
                     positionNumber = 20;
        }


        if (GameNameRef == "PlayStateScene21")
        {
            levelNameTitle = "The Postern";
                     positionNumber = 21;
        }


        if (GameNameRef == "PlayStateScene22")
        {
            levelNameTitle = "Hags Rooms";
                    positionNumber = 22;
        }


        if (GameNameRef == "PlayStateScene23")
        {
            levelNameTitle = "Hags Antechamber";
                     positionNumber = 23;
        }


        if (GameNameRef == "PlayStateScene24")
        {
            levelNameTitle = "The Aery";
                 positionNumber = 24;
        }


        if (GameNameRef == "PlayStateScene25")
        {
            levelNameTitle = "The Throne Room";
                   positionNumber = 25;
        }

        // Only the position is set here, so levelNameTitle keeps its earlier value. Position 26 is
        // the same slot that PlayEndCredits loads.
        if (GameNameRef == "PlayStateScene26") { positionNumber = 26; }



        SetBooleans();

        PutElfIcon();
    }


    void Update()
    {
  
    }


public void PutElfIcon()
{

        // Copies the anchored position of the chosen button, e.g. position 7 reads LevelGroup[6].
        // The icon overlays the button only when both share the same parent space and anchors.
        ElfIcon.GetComponent<RectTransform>().anchoredPosition = LevelGroup[positionNumber - 1].LevelButton.GetComponent<RectTransform>().anchoredPosition;
}




    /// <summary>
    /// SendMessage calls PlayFirstLevel on every component of StateManager's GameObject that
    /// defines that method.
    /// </summary>
    public void PlayFirstLevel()
    {
        // message the statemanager
        StateManager.manager.SendMessage("PlayFirstLevel");
    }


    /// <summary>
    /// After the first press the button can't be clicked, so it can't send further LoadLevel
    /// messages.
    /// </summary>
    public void ButtonStartGame()
    {
        // deactivate button
        StartGameButton.GetComponent<Button>().interactable = false;

        // message the statemanager
        StateManager.manager.SendMessage("LoadLevel", positionNumber);

    }


    /// <summary>
    /// int.Parse throws a FormatException if the saved value isn't a whole number, and every button
    /// then stays as it was.
    /// </summary>
    public void SetBooleans()
    {

        // set up conversions
        highestLevelNumberAsInt = int.Parse(StateManager.manager.gameRef.Level.highestLevelNumber);

        // deactivate buttons
        for (int i = 0; i < LevelGroup.Length; i++)
        {
            // Hiding every button first keeps buttons beyond the saved progress hidden, even if
            // they were active in the scene.
            LevelGroup[i].LevelButton.SetActive(false);
        }

        // show the hidden buttons
        for (int i = 0; i < highestLevelNumberAsInt; i++)
        {
            // Reveals indices 0 to highest minus one, which are levels 1 to highest. A saved "3",
            // for example, shows the Watch Tower, Barracks and Guard House buttons. A value of 0
            // or less shows none here, but the line after the loop still reveals the first button.
            LevelGroup[i].LevelButton.SetActive(true);
        }

        // show the first level
        LevelGroup[0].LevelButton.SetActive(true);


    }

    /// <summary>
    /// Shows every entry in LevelGroup, including the end-credits slot, and stores that count as
    /// the highest level. Nothing is written to the save.
    /// </summary>
    public void UnlockLevels()
    {

        // set these from the array length
        highestLevelNumberAsInt = LevelGroup.Length;

        // show the hidden buttons, go through the array
        for (int i = 0; i < highestLevelNumberAsInt; i++)
        {
            LevelGroup[i].LevelButton.SetActive(true);
        }
    }


    /// <summary>
    /// Loads position 26 directly without changing positionNumber, so the icon stays where it was.
    /// </summary>
    public void PlayEndCredits()
    {
        // message the statemanager
        StateManager.manager.SendMessage("LoadLevel", 26);
    }

    public void ReturnToMainMenu()
    {
        // message the statemanager
        StateManager.manager.SendMessage("QuitToMenu");
    }


    /// <summary>
    /// Sends the same message as ButtonStartGame but leaves StartGameButton interactable, so each
    /// press sends another message.
    /// </summary>
    public void ButtonPressLoadLevel()
    {
        // message the statemanager
        StateManager.manager.SendMessage("LoadLevel", positionNumber);
    }


    /// <summary>
    /// Performs the same placement as PutElfIcon, and is called after each ShowLevel method has set
    /// the position.
    /// </summary>
    public void UpdateLevel()
    {
        // put the icon on the chosen button - minus 1 for the array index
        ElfIcon.GetComponent<RectTransform>().anchoredPosition = LevelGroup[positionNumber - 1].LevelButton.GetComponent<RectTransform>().anchoredPosition;

      
    }

    // level buttons
    public void ShowLevel1()
    {
        // Each ShowLevel method hard-codes the same position and title pairing that Start uses for
        // the matching scene.
        positionNumber = 1;
        currentFancyLevelName = "The Watch Tower";
        UpdateLevel();

    }

    public void ShowLevel2()
    {
        positionNumber = 2;
        currentFancyLevelName = "Barracks";
        UpdateLevel();

    }

    public void ShowLevel3()
    {
        positionNumber = 3;
        currentFancyLevelName = "Guard House";
        UpdateLevel();

    }

    public void ShowLevel4()
    {
        positionNumber = 4;
        currentFancyLevelName = "Hags Prison";
        UpdateLevel();

    }

    public void ShowLevel5()
    {
        positionNumber = 5;
        currentFancyLevelName = "The Dungeon";
        UpdateLevel();
    }

    public void ShowLevel6()
    {
        positionNumber = 6;
        currentFancyLevelName = "The Ramparts";
        UpdateLevel();

    }

    public void ShowLevel7()
    {
        positionNumber = 7;
        currentFancyLevelName = "The Bailey";
        UpdateLevel();
    }

    public void ShowLevel8()
    {
        positionNumber = 8;
        currentFancyLevelName = "Parapet Walk";
        UpdateLevel();
    }

    public void ShowLevel9()
    {
        positionNumber = 9;
        currentFancyLevelName = "The Store Rooms";
        UpdateLevel();
    }

    public void ShowLevel10()
    {
        positionNumber = 10;
        currentFancyLevelName = "The Outhouse";
        UpdateLevel();
    }

    public void ShowLevel11()
    {
        positionNumber = 11;
        currentFancyLevelName = "The Cellar";
        UpdateLevel();
    }

    public void ShowLevel12()
    {
        positionNumber = 12;
        currentFancyLevelName = "The Keep";
        UpdateLevel();
    }

    public void ShowLevel13()
    {
        positionNumber = 13;
        currentFancyLevelName = "The Garden";
        UpdateLevel();
    }

    public void ShowLevel14()
    {
        positionNumber = 14;
        currentFancyLevelName = "The Barbican";
        UpdateLevel();
    }

    public void ShowLevel15()
    {
        positionNumber = 15;
        currentFancyLevelName = "The Maze";
        UpdateLevel();
    }

    public void ShowLevel16()
    {
        positionNumber = 16;
        currentFancyLevelName = "The Cloister";
        UpdateLevel();
    }

    public void ShowLevel17()
    {
        positionNumber = 17;
        currentFancyLevelName = "The Kitchens";
        UpdateLevel();
    }

    public void ShowLevel18()
    {
        positionNumber = 18;
        currentFancyLevelName = "The Great Hall";
        UpdateLevel();
    }

    public void ShowLevel19()
    {
        positionNumber = 19;
        currentFancyLevelName = "The Library";
        UpdateLevel();
    }

    public void ShowLevel20()
    {
        positionNumber = 20;
        currentFancyLevelName = "The Tower";
        UpdateLevel();
    }

    public void ShowLevel21()
    {
        positionNumber = 21;
        currentFancyLevelName = "The Postern";
        UpdateLevel();
    }

    public void ShowLevel22()
    {
        positionNumber = 22;
        currentFancyLevelName = "Hags Rooms";
        UpdateLevel();
    }

    public void ShowLevel23()
    {
        positionNumber = 23;
        currentFancyLevelName = "Hags Antechamber";
        UpdateLevel();
    }

    public void ShowLevel24()
    {
        positionNumber = 24;
        currentFancyLevelName = "The Aery";
        UpdateLevel();
    }

    public void ShowLevel25()
    {
        positionNumber = 25;
        currentFancyLevelName = "The Throne Room";
        UpdateLevel();
    }




}// class







/// <summary>
/// Serializable wrapper, so each button reference shows up as an element of an array that can be
/// edited in the inspector.
/// </summary>
[System.Serializable]
public class LevelButtonGroup
{
    public GameObject LevelButton;
}


[System.Serializable]
public class LevelSpriteGroup
{
    public Sprite LevelSprite;
}
