using Assets.Code.States;
using System.Collections;
using UnityEngine;

public class TeleportController2 : MonoBehaviour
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
    /// Each physics step inside starts another 2-second wait, and each wait ends in its own state
    /// switch.
    /// </summary>
    void OnTriggerStay()
    {
        StartCoroutine(waitingForPlayerStop(2f));
    }

    IEnumerator waitingForPlayerStop(float duration)
    {
        yield return new WaitForSeconds(duration);
        manager.SwitchState(new PlayStateScene4(manager));
    }
}
