/*
 * Loss state for the second play scene: the constructor loads Scene0 unless it is already active,
 * and StateUpdate checks two keys every frame.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    //Handles what happens when the player loses. This may be moved into playstate
    public class LostStateScene2 : IStateBase
    {
        private StateManager manager;

        public LostStateScene2(StateManager managerRef)
        {
            manager = managerRef;

            if (SceneManager.GetActiveScene().name != "Scene0")
            {
                SceneManager.LoadScene("Scene0");
            }
        }

        public void StateUpdate()
        {
            // GetKeyUp is true only in the frame a key is released, so F1 builds one new
            // PlayStateScene2 sharing this manager; F2 calls manager.Restart, and both can run in
            // the same frame.
            if (Input.GetKeyUp(KeyCode.F1))
            {
                manager.SwitchState(new PlayStateScene2(manager));
            }

            if (Input.GetKeyUp(KeyCode.F2))
            {
                manager.Restart();
            }

        }
        public void ShowIt()
        {

           
        }
    }
}
