using UnityEngine;

/// <summary>
/// Button handler that asks StateManager, by message, to start the first level.
/// </summary>
public class StartGame : MonoBehaviour
{


    void Start()
    {

    }


    void Update()
    {

    }
 

 public void PlayFirstLevel()
    {

        // message the statemanager
       StateManager.manager.SendMessage("PlayFirstLevel");

    }


}// class
