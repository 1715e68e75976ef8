/*
 * Toggles a pause flag with the Cancel button or SwitchPause, and every frame sets Time.timeScale
 * to 0 while it is set or 1 otherwise, so the flag alone decides the game speed. Pausing also
 * turns off the player camera. QuitGame hides GameManager's canvas and loads SceneMenu when
 * another scene is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Code.States;
using Assets.Code.Interfaces;

public class UI_Manager : MonoBehaviour
{

    public GameObject GameManagerRef;
    public GameObject Camera_PlayerViewRef;

    public bool isPaused;

	// Use this for initialization
	void Start () {

        isPaused = false;

        GameManagerRef = GameObject.Find("GameManager");
        Camera_PlayerViewRef = GameObject.Find("Camera_PlayerView");
	}
	
	// Update is called once per frame
	void Update () {

        if (isPaused)
        {
            PauseGame(true);
        }
        else
        {
            PauseGame(false);
        }

        if (Input.GetButtonDown("Cancel"))
        {
            SwitchPause();
        }
	}

    void PauseGame(bool state)
    {
        if (state)
        {
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    public void SwitchPause()
    {
        if (isPaused)
        {
            isPaused = false;
        }
        else
        {
            isPaused = true;
        }
        // Keeps the player camera disabled for exactly as long as the game is paused.
        Camera_PlayerViewRef.GetComponent<Camera>().enabled = !isPaused;
    }

    public void QuitGame()
    {
        
        Camera_PlayerViewRef.GetComponent<Camera>().enabled = !isPaused;
        GameManagerRef.SendMessage("HideTheCanvas");

        if (SceneManager.GetActiveScene().name != "SceneMenu")
        {
            SceneManager.LoadScene("SceneMenu");
        }

    }


}
