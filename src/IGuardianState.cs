using UnityEngine;

/// <summary>
/// A guardian state held by StatePatternGuardian: UpdateState runs from its Update and the trigger
/// events are passed on. Each To...State hands the guardian over to that state.
/// </summary>
public interface IGuardianState
{
    void UpdateState();

    void OnTriggerEnter(Collider other);

    void OnTriggerExit(Collider other);

    void ToPatrolState();

    void ToAlertState();

    void ToChaseState();

    void ToFightState();

    void ToFlourishState();

    void ToBackStepState();

    void ToPauseState();
}
