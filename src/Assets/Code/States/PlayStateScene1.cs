/*
 * Sets up level 1 entirely in its constructor. It loads TheKeep_Entrance unless that scene is
 * already active, then creates or repositions the player at startPosition. It restores health and
 * mana from Game.current.Level, marks level 1 as current and raises the highest level reached when
 * needed. It then writes and saves the player's row, and only after that shows or hides Oli.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    //Play state1 handles what happens when the player has been selected to play
    //This may be split to another class such as menu state
    public class PlayStateScene1 : IStateBase
    {
        private StateManager manager;
        public Vector3 startPosition = new Vector3(-2, 6.5f, -10);

        public PlayStateScene1(StateManager managerRef)
        {
            manager = managerRef;
            


            if (SceneManager.GetActiveScene().name != "TheKeep_Entrance")
            {
                SceneManager.LoadScene("TheKeep_Entrance");
            }


            
            // A player kept from an earlier state is reused, only moved and reset to the identity
            // rotation, so it is never created twice.
            if (manager.Player == null)
            {
                manager.CreateThePlayer(startPosition,Quaternion.Euler(0, 0, 0));
            }
            else
            {
                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0, 0, 0);
               
            }



            StateManager.manager.startPosition = startPosition;
            
            // Health and mana are kept as strings, and int.Parse throws on anything that is not a
            // whole number, which ends the constructor before the level is recorded or saved.
            int health = int.Parse(Game.current.Level.playerHealth);
            int mana = int.Parse(Game.current.Level.manaHealth);
            HealthManager.instance.playerHealth = health;
            HealthManager.instance.manaHealth = mana;
           

            manager.gameRef.Level.name = "PlayStateScene1";
            manager.gameRef.Level.number = "1";

            // These values are read from Game.current.Level, so the "1" just set counts only when
            // gameRef and Game.current share one Level. For example, a highest of "0" becomes "1",
            // while "5" stays.
            int levelNumber = int.Parse(Game.current.Level.number);
            int highestLevelNumber = int.Parse(Game.current.Level.highestLevelNumber);

            if (levelNumber > highestLevelNumber)
            {
                Game.current.Level.highestLevelNumber = Game.current.Level.number;
            }

            // Row playerNumber holds the level name in column 1 and the highest level in column 2.
            // Here it is saved before the Oli step runs.
            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 1] = Game.current.Level.name;
            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 2] = Game.current.Level.highestLevelNumber;
            SaveLoad.Save();

            // The two checks are separate ifs, so a value other than 0 or 1 neither adds nor hides
            // Oli.
            int oliUnlocked = int.Parse(Game.current.Level.oliUnlocked);
            if (oliUnlocked == 1)
            {
                manager.AddOli();
            }
            if (oliUnlocked == 0)
            {
                manager.HideOli();
            }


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
