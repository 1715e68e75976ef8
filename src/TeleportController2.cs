using Assets.Code.States;
using System.Collections;
using UnityEngine;

public class TeleportController2 : MonoBehaviour
{
    StateManager manager;
    public GameObject gameManagerRef;
    bool isWaiting;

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
    /// A physics step inside starts a 2-second wait unless one is running; the wait ends in the
    /// state switch.
    /// </summary>
    void OnTriggerStay()
    {
        if (isWaiting) return;
        isWaiting = true;
        StartCoroutine(waitingForPlayerStop(2f));
    }

    IEnumerator waitingForPlayerStop(float duration)
    {
        yield return new WaitForSeconds(duration);
        manager.SwitchState(new PlayStateScene4(manager));
        isWaiting = false;
    }
}
