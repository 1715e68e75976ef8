using UnityEngine;

/// <summary>
/// Hag state in her lift: she stands still until the lift releases her (arrivedAtLiftDestination),
/// then takes where she stands as her start and chases. Her claw does not strike in this state.
/// </summary>
public class StandingStateHag : IHagState {
    private readonly StatePatternHag hag;

    public StandingStateHag(StatePatternHag statePatternHag) {
        hag = statePatternHag;
    }

    public void UpdateState() {
        hag.meshRendererFlag.material.color = Color.white;

        if (hag.arrivedAtLiftDestination) {
            hag.startPosition = hag.transform.position;
            ToChaseState();
        }
    }

    public void OnTriggerEnter(Collider other) {
    }

    public void OnTriggerExit(Collider other) {
    }

    public void ToPatrolState() {
    }

    public void ToAlertState() {
    }

    public void ToChaseState() {
        hag.currentState = hag.chaseState;
    }

    public void ToFightState() {
    }

    public void ToGiveWayState() {
    }

    public void ToBackStepState() {
    }

    public void ToLevitateState() {
    }

    public void ToStandingState() {
    }

    public void ToFlourishState() {
    }
}
