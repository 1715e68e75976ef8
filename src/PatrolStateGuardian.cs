using Pathfinding;
using UnityEngine;

/// <summary>
/// Walks the guardian along the Seeker's path to each patrol point in turn. The player seen ahead
/// alerts it, the player beside it starts a fight, and another guardian in the way pauses it.
/// </summary>
public class PatrolStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;
    private Seeker _seeker;

    public PatrolStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
        _seeker = _guardian.GetComponent<Seeker>();
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "Patrol State";
        _guardian.meshRendererFlag.material.color = Color.green;

        if (_guardian.playerInFront || _guardian.playerBehind || _guardian.playerToLeft || _guardian.playerToRight) {
            ToFightState();
            return;
        }

        // A player standing higher than the guardian can reach is not worth an alarm.
        if (_guardian.playerAhead && !_guardian.playerIsElevated) {
            ToAlertState();
            return;
        }

        if (_guardian.wayAheadBlockedByGuardian) {
            ToPauseState();
            return;
        }

        // A path handed over by the return state is walked first.
        if (_guardian.path == null && !_guardian.havePath) {
            _guardian.havePath = true;
            _seeker.StartPath(_guardian.transform.position, _guardian.patrolPointArray[_guardian.currentPatrolPoint], OnPathComplete);
        }

        if (_guardian.isReadyToPatrol && _guardian.path != null) {
            _guardian.animator.SetBool("isPatrolling", true);
            _guardian.endPosition = _guardian.path.vectorPath[_guardian.currentWaypoint];
            _guardian.Move();

            // MoveTowards returns the target itself once it is within one step.
            if (_guardian.transform.position == _guardian.endPosition) {
                _guardian.currentWaypoint++;
                if (_guardian.currentWaypoint >= _guardian.path.vectorPath.Count) {
                    if (_guardian.transform.position == _guardian.patrolPointArray[_guardian.currentPatrolPoint]) {
                        _guardian.currentPatrolPoint = (_guardian.currentPatrolPoint + 1) % _guardian.patrolPointArray.Length;
                    }
                    ClearPath();
                }
            }
        }
    }

    public void OnPathComplete(Path p)
    {
        // A failed path leaves havePath set, so the guardian stands where it is. An answer that
        // comes after the guardian has left the patrol is dropped.
        if (!p.error && _guardian.currentState == this) {
            _guardian.path = p;
            _guardian.currentWaypoint = 0;
            _guardian.isReadyToPatrol = true;
        }
    }

    private void ClearPath()
    {
        _guardian.path = null;
        _guardian.havePath = false;
        _guardian.isReadyToPatrol = false;
        _guardian.currentWaypoint = 0;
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
        ClearPath();
        _guardian.animator.SetBool("isPatrolling", false);
        _guardian.currentState = _guardian.alertState;
    }

    public void ToChaseState()
    {
    }

    public void ToFightState()
    {
        ClearPath();
        _guardian.animator.SetBool("isPatrolling", false);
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
        // The blocking report is taken up here; CollisionTests sets it again on the next contact.
        _guardian.wayAheadBlockedByGuardian = false;
        ClearPath();
        _guardian.animator.SetBool("isPatrolling", false);
        _guardian.currentState = _guardian.pauseState;
    }
}
