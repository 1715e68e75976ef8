/*
 * Enters level 26 on the Escape_Hags_Castle scene, loading it only when it is not already active.
 * Everything happens once in the constructor: the player is placed at startPosition, health and
 * mana are restored from the saved level, and the level name and number are recorded. After that,
 * progress is raised, Oli is added or hidden, and the player's save row is filled before saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    public class PlayStateScene26 : Interfaces.IStateBase
    {
        StateManager manager;
        public Vector3 startPosition = new Vector3(0.0f, 4.5f, -3.0f);

        public PlayStateScene26(StateManager managerRef)
        {
            manager = managerRef;

            if(SceneManager.GetActiveScene().name != "Escape_Hags_Castle") SceneManager.LoadScene("Escape_Hags_Castle");
            // If a player already exists, it is moved and reset to face +Z rather than recreated.
            if(manager.Player == null) manager.CreateThePlayer(startPosition, Quaternion.Euler(0, 0, 0));
            else
            {
                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0,0,0);
            }

            StateManager.manager.startPosition = startPosition;

            // int.Parse throws on a blank or non-numeric saved value, which ends the constructor
            // before the save.
            int health = int.Parse(Game.current.Level.playerHealth);
            int mana = int.Parse(Game.current.Level.manaHealth);
            HealthManager.instance.playerHealth = health;
            HealthManager.instance.manaHealth = mana;

            manager.gameRef.Level.name = "PlayStateScene26";
            manager.gameRef.Level.number = "26";
            // Compared as integers, so 26 ranks above 9 where text order would not; this step only
            // ever raises the highest level.
            if(int.Parse(Game.current.Level.number) > int.Parse(Game.current.Level.highestLevelNumber)) Game.current.Level.highestLevelNumber = Game.current.Level.number;
            if(int.Parse(Game.current.Level.oliUnlocked) == 1)manager.AddOli();
            else manager.HideOli();

            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 1] = Game.current.Level.name;
            Game.current.PlayerData.PlayerArray[manager.GetComponent<GameData>().playerNumber, 2] = Game.current.Level.highestLevelNumber;
            SaveLoad.Save();
        }

        public void StateUpdate()
        {
        }

        public void ShowIt()
        {
            
        }
    }
}
