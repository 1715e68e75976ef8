/*
 * Sets up level 15 entirely in its constructor. It loads TheGarden_Roof unless that scene is
 * already active, then creates or repositions the player at startPosition. It restores health and
 * mana from Game.current.Level and marks level 15 as current, raising the highest level reached if
 * needed. Finally it shows or hides Oli, then writes and saves the player's row.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    //Play state1 handles what happens when the player has been selected to play
    //This may be split to another class such as menu state
    public class PlayStateScene15 : IStateBase
    {
        private StateManager manager;
        public Vector3 startPosition = new Vector3(-2, 8.5f, -5);

        public PlayStateScene15(StateManager managerRef)
        {
            manager = managerRef;



            if (SceneManager.GetActiveScene().name != "TheGarden_Roof")
            {
                SceneManager.LoadScene("TheGarden_Roof");
            }



            // A player carried over from an earlier state is reused, only moved and reset to the
            // identity rotation, so it is never created twice.
            if (manager.Player == null)
            {
                manager.CreateThePlayer(startPosition, Quaternion.Euler(0, 0, 0));
            }
            else
            {
                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0, 0, 0);

            }



            StateManager.manager.startPosition = startPosition;

            // int.Parse throws on a saved string that is not a whole number, which ends the
            // constructor before the level is recorded or saved.
            int health = int.Parse(Game.current.Level.playerHealth);
            int mana = int.Parse(Game.current.Level.manaHealth);
            HealthManager.instance.playerHealth = health;
            HealthManager.instance.manaHealth = mana;


            manager.gameRef.Level.name = "PlayStateScene15";
            manager.gameRef.Level.number = "15";

            // This reads Game.current.Level, so "15" counts only when gameRef and Game.current
            // share one Level. A highest of "14" becomes "15", while "18" stays.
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
            // The level name goes to column 1 and the highest level to column 2 of this player's
            // row, and both are saved together.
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
