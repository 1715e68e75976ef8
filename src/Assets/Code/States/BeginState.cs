/*
 * Menu start state: the constructor loads SceneMenu unless it is already active, and resets the
 * shared game record's level name and both level numbers.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States {
    public class BeginState : IStateBase {

        private StateManager manager;

        public BeginState(StateManager managerRef) {

            manager = managerRef;

            // The scene check avoids reloading the menu when it is already showing.
            if (SceneManager.GetActiveScene().name != "SceneMenu") {

                SceneManager.LoadScene("SceneMenu");
            }

            manager.gameRef.Level.name = "BeginState";
            manager.gameRef.Level.number = "0";
            manager.gameRef.Level.highestLevelNumber = "0";

        }

        public void StateUpdate() {

        }

        public void ShowIt() {
        }
    }
}
