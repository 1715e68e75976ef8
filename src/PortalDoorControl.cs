using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// End-of-level door: fades out when the player enters, then saves health and mana and opens the
/// next level once the player stops inside it.
/// </summary>
public class PortalDoorControl : MonoBehaviour
{
    public AudioSource source;
    public AudioClip sound;
       public GameObject gameManagerRef;
    public string levelName;
    public int nextLevelNumber;
    /// <summary>
    /// Set in OnTriggerStay so the save and load run only once while the player stays in the
    /// trigger.
    /// </summary>
    private bool DoOnce;

    // string to store tags, OnTrigger will look for the player
    private string playerTag = "Player";


    /// <summary>
    /// Needs an AudioSource on this object and a GameManager-tagged object in the scene.
    /// </summary>
    void Awake()
    {

        // get the component    
        source = GetComponent<AudioSource>();

        // attach the sound
        source.clip = sound;

        // dont play automatically
        source.playOnAwake = false;

         //  find the object
        gameManagerRef = GameObject.FindWithTag("GameManager");

    }


    void Start()
    {


    }

    

    void Update()
    {

    }

    void OnTriggerEnter(Collider Col)
    {

        // if the player enters the door
        if (Col.CompareTag(playerTag) )
        {

           
                UIButtonListeners.instance.SendMessage("FadeToWhite");
                source.PlayOneShot(sound);

        }// if

    }// OnTrig


    void OnTriggerStay(Collider Col)
    {

        // Waiting until the player stops moving forward keeps the player from walking through the
        // door without triggering the save and load.
        if (Col.CompareTag(playerTag) && CharController.instance.movingForward == false && DoOnce == false)
        {

            //only perform this func once
            DoOnce = true;
      
        // disable the UI canvas buttons - for the JUMP button mainly
          StateManager.manager.DisableCanvasButtons();


      // remove the keys
            ActionDetector.instance.SendMessage("DropTheKey");


            // Health and mana are saved before the delay so the load does not race the save.
            SavePlayerAttributes();

            // store the level number and load it

            StartCoroutine(WaitThenLoad());
        }

    }



    public IEnumerator WaitThenLoad()
    {
        // The delay gives the fade and the door sound time to finish before the scene changes.
        yield return new WaitForSeconds(1.5f);
        StateManager.manager.SendMessage("Store", nextLevelNumber);
        StateManager.manager.SendMessage("LoadLevelShow");
    }




    public void SavePlayerAttributes()
    {
        // In the editor nothing is written, so play testing leaves the save file untouched.
        if (Application.isEditor == true) return;

        // update the players class currently in play
        Game.current.Level.playerHealth = HealthManager.instance.playerHealth.ToString();
        Game.current.Level.manaHealth = HealthManager.instance.manaHealth.ToString();

        // Columns 4 and 5 of the player row are health and magic, matching PlayerData.
        Game.current.PlayerData.PlayerArray[gameManagerRef.GetComponent<GameData>().playerNumber, 4] = Game.current.Level.playerHealth;
        Game.current.PlayerData.PlayerArray[gameManagerRef.GetComponent<GameData>().playerNumber, 5] = Game.current.Level.manaHealth;

        // save it
        SaveLoad.Save();

    }



}// class
