/*
 * Looks up GUI_Canvas at start; CallStartGame then sends StartGame to every script on that object
 * through its MainMenu component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimEventTrigger_CallStartGame : MonoBehaviour
{
    public GameObject GUI_CanvasRef;

    void Start()
    {
        GUI_CanvasRef = GameObject.Find("GUI_Canvas");
    }

    public void CallStartGame()
    {
        GUI_CanvasRef.GetComponent<MainMenu>().SendMessage("StartGame");
    }
}
