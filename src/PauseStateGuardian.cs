/*
 * Holds the guardian idle while it decides where to go next. The first update starts an Analyze
 * coroutine, and every update recomputes isPlayerPresent from the four proximity flags. Analyze
 * switches to fighting at once when a player is present, and to patrolling at once when no enemy
 * is in front. Otherwise it waits _minTimeWait seconds and then patrols if a standoff is flagged.
 * _isDeciding keeps Analyze from being started again while one is pending, and clearing it lets
 * the next update begin a new round.
 */
using System.Collections;
using UnityEngine;

public class PauseStateGuardian : IGuardianState
{

    private readonly StatePatternGuardian _guardian;

    /// <summary>
    /// Set while an Analyze round is pending; the fight and patrol transitions and the no-standoff
    /// branch all clear it, so a later entry starts fresh.
    /// </summary>
    private bool _isDeciding;

    private float _minTimeWait = 2.0f;
    public PauseStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "Pause State";
        _guardian.meshRendererFlag.material.color = Color.white;

        if(!_isDeciding) {
            _isDeciding = true;
            _guardian.animator.SetBool("isIdling", true);
            
            // StartCoroutine runs Analyze up to its first yield right away, so on the first update
            // it reads isPlayerPresent before the lines below refresh it.
            _guardian.StartCoroutine(Analyze(_minTimeWait));
        }

        if (_guardian.playerInFront) { _guardian.isPlayerPresent = true; }
        else if (_guardian.playerBehind) { _guardian.isPlayerPresent = true; }
        else if (_guardian.playerToLeft) { _guardian.isPlayerPresent = true; }
        else if (_guardian.playerToRight) { _guardian.isPlayerPresent = true; }
        else { _guardian.isPlayerPresent = false; }
    }

    public IEnumerator Analyze(float seconds) {

        if(_guardian.isPlayerPresent) {
            ToFightState();
            yield break;
        }

        if(!_guardian.enemyInFront) {
            ToPatrolState();

            yield break;
        }

        yield return new WaitForSeconds(seconds);

        if(_guardian.isMexicanStandoff)
        {
            ToPatrolState();
            _guardian.animator.SetBool("isIdling", false);
        }
        else { _isDeciding = false; }
    }

    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void ToPatrolState()
    {
        _isDeciding = false;
        if (_guardian.path != null) { _guardian.path = null; }
        _guardian.havePath = false;
        _guardian.animator.SetBool("isIdling", false);
        _guardian.playerTarget = null;
        _guardian.currentState = _guardian.patrolState;
    }

    public void ToAlertState()
    {
    }

    public void ToChaseState()
    {
    }

    public void ToFightState()
    {
		_isDeciding = false;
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
