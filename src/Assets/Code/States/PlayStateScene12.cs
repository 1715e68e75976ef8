/*
 * Sets up level 12 entirely in its constructor. It loads TheWatchTower_1 unless that scene is
 * already active, then creates or repositions the player at startPosition. It restores health and
 * mana from Game.current.Level and marks level 12 as current, raising the highest level reached if
 * needed. Finally it shows or hides Oli, then writes and saves the player's row.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    //Play state1 handles what happens when the player has been selected to play
    //This may be split to another class such as menu state
    public class PlayStateScene12 : IStateBase
    {
        private StateManager manager;
        public Vector3 startPosition = new Vector3(-3, 8.5f, 8);

        public PlayStateScene12(StateManager managerRef)
        {
            manager = managerRef;
            



            if (SceneManager.GetActiveScene().name != "TheWatchTower_1")
            {
                SceneManager.LoadScene("TheWatchTower_1");
            }


            
            // Unlike most levels, the player starts turned -90 degrees about the vertical axis,
            // whether newly created or reused.
            if (manager.Player == null)
            {
                manager.CreateThePlayer(startPosition,Quaternion.Euler(0, -90, 0));
            }
            else
            {
                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0, -90, 0);
               
            }



            StateManager.manager.startPosition = startPosition;

            // int.Parse throws on a saved string that is not a whole number, which ends the
            // constructor before the level is recorded or saved.
            int health = int.Parse(Game.current.Level.playerHealth);
            int mana = int.Parse(Game.current.Level.manaHealth);
            HealthManager.instance.playerHealth = health;
            HealthManager.instance.manaHealth = mana;


            manager.gameRef.Level.name = "PlayStateScene12";
            manager.gameRef.Level.number = "12";

            // This reads Game.current.Level, so "12" counts only when gameRef and Game.current
            // share one Level. A highest of "11" becomes "12", while "14" is kept.
            int levelNumber = int.Parse(Game.current.Level.number);
            int highestLevelNumber = int.Parse(Game.current.Level.highestLevelNumber);

            if (levelNumber > highestLevelNumber)
            {
                Game.current.Level.highestLevelNumber = Game.current.Level.number;
            }

            // Only a stored 1 adds Oli; 0 or any other number hides it.
            int oliUnlocked = int.Parse(Game.current.Level.oliUnlocked);
            if (oliUnlocked == 1)
            {
                manager.AddOli();
            }
            else
            {
                manager.HideOli();


            }
            // Column 1 of the player's row takes the level name and column 2 the highest level,
            // both set before SaveLoad.Save runs.
            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 1] = Game.current.Level.name;
            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 2] = Game.current.Level.highestLevelNumber;
            SaveLoad.Save();


        }

        //Basic Update
        public void StateUpdate()
        {

        }

        public void ShowIt()
        {


        }
    }
}
