using UnityEngine;

/// <summary>
/// The player is closer than backStepThreshold: the guardian steps straight back, facing the
/// player, until the distance is kept again, then fights on.
/// </summary>
public class BackStepStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;

    public BackStepStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "BackStep State";
        _guardian.meshRendererFlag.material.color = Color.gray;
        _guardian.animator.SetBool("isBackStepping", true);

        if (_guardian.playerTarget == null || _guardian.distanceToPlayer >= _guardian.backStepThreshold) {
            ToFightState();
            return;
        }

        // The step is as long as the distance still missing.
        float step = Mathf.Min(Time.deltaTime * _guardian.moveSpeed, _guardian.backStepThreshold - _guardian.distanceToPlayer);
        _guardian.transform.position -= _guardian.transform.forward * step;
    }

    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void ToPatrolState()
    {
    }

    public void ToAlertState()
    {
    }

    public void ToChaseState()
    {
    }

    public void ToFightState()
    {
        _guardian.animator.SetBool("isBackStepping", false);
        _guardian.currentState = _guardian.fightState;
    }

    public void ToFlourishState()
    {
    }

    public void ToBackStepState()
    {
    }

    public void ToPauseState()
    {
    }
}
