using Assets.Code.States;
using UnityEngine;

public class TeleportController1 : MonoBehaviour
{
    StateManager manager;
    public GameObject gameManagerRef;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "GameManager" carrying a StateManager.
        gameManagerRef = GameObject.Find("GameManager");
        manager = gameManagerRef.GetComponent<StateManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fires for any collider, on every physics step it stays inside.
    /// </summary>
    void OnTriggerStay()
    {
        if (CharController.instance.movingForward) return;
        manager.SwitchState(new PlayStateScene3(manager));
    }
}
