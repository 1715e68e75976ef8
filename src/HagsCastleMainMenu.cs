/*
 * Main-menu button handlers. Quit exits the application, and the play and continue actions are
 * passed to the GameManager object, found at Start, through SendMessage.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using System.Linq; // Used for SavedGames.
using Assets.Code.States;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HagsCastleMainMenu : MonoBehaviour
{

    public GameObject GameManagerRef;
    public string levelName;
    public bool doOnce = true;

    void Start()
    {

        GameManagerRef = GameObject.Find("GameManager");

    }

    void Update()
    {


    }

    public void Quit()
    {

        Application.Quit();

    }

    public void PlayFirstLevel()
    {
        GameManagerRef.SendMessage("PlayFirstLevel");

    }

    public void Continue()
    { // needs to pull data from the save and load

        SaveLoad.Load();

        // The loop leaves Game.current set to the last game in the saved list. With no saved
        // games, Game.current keeps whatever value it already had.
        foreach (Game game in SaveLoad.savedGames)
        {
            Game.current = game;
        }

        levelName = Game.current.Level.name;

        GameManagerRef.SendMessage("ContinueLevel", levelName);

    }

}
