using Pathfinding;
using UnityEngine;

/// <summary>
/// Follows the Seeker's path to the player, asking for a new one when the player has moved on.
/// The player beside it starts a fight; a player out of sight range, out of reach above, or with
/// no way to them sends the guardian back to its post.
/// </summary>
public class ChaseStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;
    private Seeker _seeker;
    private Vector3 _chaseTarget;

    // A player who has moved more than half a unit from the path's end gets a new path.
    readonly float _repathDistance = 0.5f;

    public ChaseStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
        _seeker = _guardian.GetComponent<Seeker>();
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "Chase State";
        _guardian.meshRendererFlag.material.color = Color.red;
        _guardian.animator.SetBool("isChasing", true);

        if (_guardian.playerInFront || _guardian.playerBehind || _guardian.playerToLeft || _guardian.playerToRight) {
            ToFightState();
            return;
        }

        if (_guardian.playerTarget == null || _guardian.playerIsElevated || _guardian.distanceToPlayer > _guardian.sightRange) {
            ToReturnState();
            return;
        }

        _guardian.distanceToChaseTarget = Vector3.Distance(_guardian.playerTarget.transform.position, _chaseTarget);
        if (!_guardian.havePath || _guardian.distanceToChaseTarget > _repathDistance) {
            // The old path is walked on until the new one arrives.
            _guardian.havePath = true;
            _chaseTarget = _guardian.playerTarget.transform.position;
            _seeker.StartPath(_guardian.transform.position, _chaseTarget, OnPathComplete);
        }

        if (_guardian.path != null) {
            _guardian.endPosition = _guardian.path.vectorPath[_guardian.currentWaypoint];
            _guardian.Move();

            // MoveTowards returns the target itself once it is within one step.
            if (_guardian.transform.position == _guardian.endPosition && _guardian.currentWaypoint < _guardian.path.vectorPath.Count - 1) {
                _guardian.currentWaypoint++;
            }
        }
    }

    public void OnPathComplete(Path p)
    {
        // An answer that comes after the guardian has left the chase is dropped.
        if (_guardian.currentState != this) {
            return;
        }
        if (p.error) {
            ToReturnState();
            return;
        }
        _guardian.path = p;
        _guardian.currentWaypoint = 0;
    }

    /// <summary>
    /// The return state is made afresh for each return; it reads the state it came from in
    /// previousStateName.
    /// </summary>
    public void ToReturnState()
    {
        _guardian.animator.SetBool("isChasing", false);
        _guardian.path = null;
        _guardian.havePath = false;
        _guardian.previousStateName = _guardian.stateName;
        _guardian.currentStateName = "Return State";
        _guardian.currentState = new ReturnStateGuardian(_guardian);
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
        _guardian.animator.SetBool("isChasing", false);
        _guardian.path = null;
        _guardian.havePath = false;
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
