/*
 * Ends a level at the portal door. Entering its trigger fades the HUD to white and plays the
 * sound. Once the player stands in the trigger without moving forward, it disables the HUD
 * buttons, drops the key, saves health and mana, and after 1.5 seconds loads nextLevelNumber.
 */
using System.Collections;
using UnityEngine;

public class LastPortalDoorControl : MonoBehaviour

{
    public AudioSource source;
    public AudioClip sound;
    public GameObject gameManagerRef;
    public string levelName;
    public int nextLevelNumber;
    /// <summary>
    /// Starts false and is set true on the first exit, so the save-and-load sequence runs once.
    /// </summary>
    private bool DoOnce;
    string playerTag = "Player";

    void Awake()
    {
        source = GetComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        gameManagerRef = GameObject.FindWithTag("GameManager");
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider Col)
    {
        if (Col.CompareTag(playerTag))
        {
            UIButtonListeners.instance.SendMessage("FadeToWhite");
            source.PlayOneShot(sound);
        }
    }

    void OnTriggerStay(Collider Col)
    {
        if (Col.CompareTag(playerTag))
        {
            if (!CharController.instance.movingForward && DoOnce == false)
            {
                DoOnce = true;
                StateManager.manager.DisableCanvasButtons();
                ActionDetector.instance.SendMessage("DropTheKey");
                SavePlayerAttributes();
                StartCoroutine(WaitThenLoad());
            }
        }
    }

    public IEnumerator WaitThenLoad()
    {
        yield return new WaitForSeconds(1.5f);
        StateManager.manager.LoadLevel(nextLevelNumber);
    }

    public void SavePlayerAttributes()
    {
        if (Application.isEditor)
        {
            //this doesn't save in the editor
            return;
        }

        // Health and mana are stored as strings in the current save. They are also copied into
        // columns 4 and 5 of this player's row in PlayerArray before SaveLoad.Save writes the
        // save.
        Game.current.Level.playerHealth = HealthManager.instance.playerHealth.ToString();
        Game.current.Level.manaHealth = HealthManager.instance.manaHealth.ToString();

        Game.current.PlayerData.PlayerArray[gameManagerRef.GetComponent<GameData>().playerNumber, 4] = Game.current.Level.playerHealth;
        Game.current.PlayerData.PlayerArray[gameManagerRef.GetComponent<GameData>().playerNumber, 5] = Game.current.Level.manaHealth;
        SaveLoad.Save();
    }
}
