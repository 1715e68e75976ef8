using Assets.Code.States;
using UnityEngine;

public class TeleportController : MonoBehaviour
{
    StateManager managerRef;
    public GameObject gameManagerRef;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "GameManager" carrying a StateManager.
        gameManagerRef = GameObject.Find("GameManager");
        managerRef = gameManagerRef.GetComponent<StateManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs on every physics step for any collider inside, so SwitchState is called repeatedly
    /// while something stays.
    /// </summary>
    void OnTriggerStay()
    {
        if (CharController.instance.movingForward) return;
        managerRef.SwitchState(new PlayStateScene2(managerRef));
    }
}
