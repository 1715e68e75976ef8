using Assets.Code.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    //Play state handles what happens when the player has been selected to play
    //This may be split to another class such as menu state
    public class PlayStateEndCredits : IStateBase
    {
        private StateManager manager;
        public Vector3 startPosition = new Vector3(0, 0.5f, 0);

        /// <summary>
        /// The credits state loads its scene and places the player, but it does not restore health,
        /// record a level or save.
        /// </summary>
        public PlayStateEndCredits(StateManager managerRef)
        {
            manager = managerRef;
           

            if (SceneManager.GetActiveScene().name != "End_Credits")
            {
                SceneManager.LoadScene("End_Credits");
            }


            // A player already held by the manager is moved to the start point and turned to face
            // forward; a new one is created only when none is held.
            if (manager.Player == null)
            {
                manager.CreateThePlayer(startPosition, Quaternion.Euler(0, 0, 0));
            }
            else
            {
                manager.Player.transform.position = startPosition;
                manager.Player.transform.rotation = Quaternion.Euler(0, 0, 0);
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
