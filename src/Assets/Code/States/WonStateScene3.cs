/*
 * Waits on the Scene0 scene, loading it if needed, and calls manager.Restart() when F1 is released
 * instead of moving to a level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    public class WonStateScene3 : Interfaces.IStateBase
    {
        StateManager manager;

        public WonStateScene3(StateManager managerRef)
        {
            manager = managerRef;

            if(SceneManager.GetActiveScene().name != "Scene0") SceneManager.LoadScene("Scene0");
        }

        public void StateUpdate()
        {
            // Checked on each StateUpdate; GetKeyUp fires once per release.
            if(Input.GetKeyUp(KeyCode.F1))
            {
                manager.Restart();
            }
        }

        
        public void ShowIt()
        {
            
        }      
    }
}
