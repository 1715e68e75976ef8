using UnityEngine;

/// <summary>
/// A state of the hag's machine (StatePatternHag.currentState): UpdateState runs each frame, the
/// trigger events are passed on, and the To* methods switch to another state.
/// </summary>
public interface IHagState
{
    void UpdateState();

    void OnTriggerEnter(Collider other);

    void OnTriggerExit(Collider other);

    void ToPatrolState();

    void ToAlertState();

    void ToChaseState();

    void ToFightState();

    void ToGiveWayState();

    void ToBackStepState();

    void ToLevitateState();

    void ToStandingState();

    void ToFlourishState();
}
