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
        // Starts StateManager's coroutine by name, once. It runs on the GameManager, so it does
        // not stop with this object.
        if (DoOnce == true)
        {
            DoOnce = false;
            GameManagerRef.GetComponent<StateManager>().StartCoroutine("FadeImageOverlay", true);
        }
    }
}
