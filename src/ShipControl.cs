/*
 * Ends the level from the ship. activateShip clears the action flag, fades to black, moves the
 * player under the GameManager object and disables canvas buttons, then 1.5 s later asks
 * StateManager to load the end credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipControl : MonoBehaviour
{

    public GameObject playerRef;
    public GameObject gameManagerRef;

    public int nextLevelNumber;

    private void Awake()
    {
        gameManagerRef = GameObject.Find("GameManager");
    }
    void Start()
    {
    

    }

    // Update is called once per frame
    void Update()
    {
      

    }


    public void activateShip()
    {
        ActionDetector.instance.isActivated = false;
        UIButtonListeners.instance.SendMessage("FadeToBlack");

        // playerRef is filled in by the ship's trigger zone; without it the reparenting is skipped
        // and the rest still runs.
        if (playerRef != null)
        {
            playerRef.transform.SetParent(gameManagerRef.transform);
        }

        StateManager.manager.SendMessage("DisableCanvasButtons");
        StartCoroutine(WaitThenLoad(1.5f));

    }

    public IEnumerator WaitThenLoad(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StateManager.manager.SendMessage("LoadEndCredits");

    }




}
