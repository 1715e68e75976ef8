/*
 * Game state for LostScene_1. Its constructor loads that scene if needed and puts the player at
 * startPosition facing world forward, asking the manager to create the player when none exists.
 * Pressing F1 switches to SetupState.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using UnityEngine.SceneManagement;

namespace Assets.Code.States {
    public class LostStateScene1 : IStateBase {

        private StateManager manager;
        

        public Vector3 startPosition = new Vector3(0f, 0.5f, -1f); // Start pos 0,0.5,-1 - -1 is good for orientation towards left lock

        public LostStateScene1(StateManager managerRef) {

            manager = managerRef;

            if (SceneManager.GetActiveScene().name != "LostScene_1") {
                SceneManager.LoadScene("LostScene_1");
            }

            // A player kept from an earlier level is reused and only moved and re-rotated, so it
            // is not created a second time.
            if (manager.Player == null) {

                manager.CreateThePlayer(startPosition, Quaternion.Euler(0f, 0f, 0f));

            }
            else { // the player has moved from the last level

                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            }

        }

        public void StateUpdate() {

            if (Input.GetKeyUp(KeyCode.F1)) {

               
                manager.SwitchState(new SetupState(manager));

            }

        }

        public void ShowIt() {
        }
    }
}
