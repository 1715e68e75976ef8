/*
 * Waits on the Scene0 scene, loading it if needed, and switches to PlayStateScene3 once F1 is
 * released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    public class WonStateScene2 : Interfaces.IStateBase
    {
        StateManager manager;

        public WonStateScene2(StateManager managerRef)
        {
            manager = managerRef;

            if(SceneManager.GetActiveScene().name != "Scene0") SceneManager.LoadScene("Scene0");
        }

        public void StateUpdate()
        {
            // GetKeyUp fires only in the release frame, so one press causes one switch.
            if(Input.GetKeyUp(KeyCode.F1))
            {
                manager.SwitchState(new PlayStateScene3(manager));
            }
        }

        
        public void ShowIt()
        {
            
        }      
    }
}
