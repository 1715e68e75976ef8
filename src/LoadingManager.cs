/*
 * Shows a loading scene, waits two seconds, then loads the scene named in levelNameString and
 * tells StateManager to switch to positionSwitchNumber. Callers set both fields before calling
 * LoadScene().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    public static LoadingManager instance;

    public string levelNameString;
    public int positionSwitchNumber;


    void Awake()
    {
        // Keeps the first instance as the static reference, so a later instance doesn't replace
        // it.
        if (instance == null)
        {

            instance = this;
        }
    }



    //______________ actual level loader scripts
    public void LoadScene()
    {

        // load the loading scene
        SceneManager.LoadScene("Loading_Scene");

        StartCoroutine(LoadAfterTimer());

    }

    IEnumerator LoadAfterTimer()
    {
        // WaitForSeconds counts scaled time, so this wait doesn't end while Time.timeScale is
        // zero.
        yield return new WaitForSeconds(2);
        LoadScene(levelNameString);
    }



    void LoadScene(string sceneName)
    {

        SceneManager.LoadScene(sceneName);

        StateManager.manager.SwitchLevel(positionSwitchNumber);

    }

}//class
