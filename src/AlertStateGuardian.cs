/*
 * Runs each frame while the guardian is alerted. On the first call it sets the animator's
 * isAlerted flag and starts a coroutine on the guardian that waits Animation_Alert_Length seconds,
 * then hands the guardian to its chase state. Every call meanwhile turns the guardian toward
 * playerTargetPosition. ToChaseState clears _isAlerting and isAlerted, so a later alert starts a
 * new timer; the other transitions do nothing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The guardian has seen the player: it turns toward the player while the alarm plays, then
/// chases.
/// </summary>
public class AlertStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;
    private bool _isAlerting;

    public AlertStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "Alert State";
        _guardian.meshRendererFlag.material.color = Color.red;

        // The flag lets only one alarm run at a time.
        if (!_isAlerting) {
            _isAlerting = true;
            _guardian.animator.SetBool("isAlerted", true);
            _guardian.StartCoroutine(AlertThenChase(_guardian.Animation_Alert_Length));
        }

        Vector3 toPlayer = _guardian.playerTargetPosition - _guardian.transform.position;
        // Zeroing y keeps the turn level. A player straight above leaves a zero vector, which
        // LookRotation cannot use, so no turn is made.
        toPlayer.y = 0;
        if (toPlayer != Vector3.zero) {
            Quaternion finalRotation = Quaternion.LookRotation(toPlayer);
            // Each frame covers Time.deltaTime * rotateSpeed of the remaining angle, so the turn
            // eases in: at rotateSpeed 5 and 60 fps, about 8% per frame.
            _guardian.transform.rotation = Quaternion.Lerp(_guardian.transform.rotation, finalRotation, Time.deltaTime * _guardian.rotateSpeed);
        }
    }

    public IEnumerator AlertThenChase(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        ToChaseState();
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
        _isAlerting = false;
        _guardian.animator.SetBool("isAlerted", false);
        _guardian.currentState = _guardian.chaseState;
    }

    public void ToFightState()
    {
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
