/*
 * Flips a pause flag with the Pause button and applies it every frame. A paused state sets
 * Time.timeScale to 0 and shows the PausePanel found at Start; otherwise timeScale is 1 and the
 * panel is hidden.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    GameObject pausePanel;
    public bool isPaused;
    // Start is called before the first frame update
    void Start()
    {
        isPaused = false;
        // GameObject.Find only returns active objects, so PausePanel must be active when Start
        // runs; the first Update hides it.
        pausePanel = GameObject.Find("PausePanel");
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

        if (Input.GetButtonDown("Pause"))
        {
            SwitchPause();
            
        }

     
    }

    void PauseGame(bool state)
    {
        if (state)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        pausePanel.SetActive(state);

    }

    public void SwitchPause()
    {
        if(isPaused)
        {
            isPaused = false;
        }
        else
        {
            isPaused = true;
        }
    }

    public void QuitButton()
    {
        Application.Quit();
    }

    public void MenuButton()
    {

        SceneManager.LoadScene("MainMenu");
    }
}
