/*
 * Pauses gameplay by holding Time.timeScale at 0 while isPaused is set and at 1 otherwise,
 * reapplying it every frame. Because Update still runs at time scale 0, the Cancel button can
 * toggle the pause back off. QuitGame asks GameManager to hide its canvas and loads SceneMenu
 * unless that scene is already active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Code.States;
using Assets.Code.Interfaces;

public class Pause_Manager : MonoBehaviour
{
    public GameObject GameManagerRef;
    public GameObject Camera_PlayerViewRef;

    public bool isPaused;

    // Use this for initialization
    void Start()
    {

        isPaused = false;

        GameManagerRef = GameObject.Find("GameManager");
        Camera_PlayerViewRef = GameObject.Find("Camera_PlayerView");
    }

    // Update is called once per frame
    void Update()
    {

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
        // The player camera is switched off while paused and back on when resumed.
        Camera_PlayerViewRef.GetComponent<Camera>().enabled = !isPaused;
    }

    public void QuitGame()
    {

        Camera_PlayerViewRef.GetComponent<Camera>().enabled = !isPaused;
        GameManagerRef.SendMessage("HideTheCanvas");

        // Inside SceneMenu, QuitGame only updates the camera and hides the canvas.
        if (SceneManager.GetActiveScene().name != "SceneMenu")
        {
            SceneManager.LoadScene("SceneMenu");
        }

    }
}
