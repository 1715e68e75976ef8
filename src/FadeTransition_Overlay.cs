using UnityEngine;

public class FadeTransition_Overlay : MonoBehaviour

{
    public GameObject GameManagerRef;
    private bool DoOnce = true;

    void Start()
    {
        GameManagerRef = GameObject.Find("GameManager");
    }

    void Update()
    {
        // Starts the HUD's overlay fade by name, once. It runs on the GameManager, so it does
        // not stop with this object.
        if (DoOnce == true)
        {
            DoOnce = false;
            GameManagerRef.GetComponentInChildren<UIButtonListeners>().StartCoroutine("FadeImageOverlayDeathRoutine");
        }
    }
}
