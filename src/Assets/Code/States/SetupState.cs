/*
 * Puts the game on the Level_Select scene, loading it only when another scene is active; it keeps
 * no manager reference and does nothing per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    public class SetupState : Interfaces.IStateBase
    {
        public SetupState(StateManager managerRef)
        {
            if(SceneManager.GetActiveScene().name != "Level_Select") SceneManager.LoadScene("Level_Select");
        }

        public void StateUpdate()
        {
            
        }

        public void ShowIt()
        {
            
        }
    }
}
