/*
 * Walks the guardian back toward startPosition and, after a random pause, casts a short ray to see
 * whether another enemy blocks the way. When the previous state was patrol or chase,
 * FacePatrolPoint asks the Seeker for a path to originalPosition and switches to patrolling half a
 * second later. OnPathComplete stores the finished path on the guardian and turns on rotation
 * toward its second point, which UpdateState applies each frame. The path and havePath flags live
 * on the guardian and are shared with other states, so a path already held there stops a new
 * request.
 */
using System.Collections;
using Pathfinding;
using UnityEngine;

public class ReturnStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;
    private Seeker _seeker;
    public Path path;
    private bool _isDeciding;
    private bool _isReadyToRotate;

    private bool _enemyObstructing;
    private float _pauseTime;
    private Vector3 _returnPosition;

    /// <summary>
    /// Raycast reach, and the range in seconds for the random pause between checks.
    /// </summary>
    readonly float _raycastDistance = 0.75f;
    readonly float _minTime = 1.0f;
    readonly float _maxTime = 3.0f;
    public ReturnStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
        _seeker = _guardian.GetComponent<Seeker>();
    }

    public void UpdateState()
    {
       
        _guardian.meshRendererFlag.material.color = Color.white;
        _guardian.transform.position = Vector3.MoveTowards(_guardian.transform.position, _guardian.startPosition, Time.deltaTime * _guardian.moveSpeed);
        
        // A new pause is drawn every frame, but only the value drawn on the frame that starts
        // WaitAMoment is used; with these limits it lies between 1 and 3 seconds.
        _pauseTime = Random.Range(_minTime, _maxTime);
        if(!_isDeciding) {
            _isDeciding = true;
            _guardian.StartCoroutine(WaitAMoment(_pauseTime));
        }

        if (_isReadyToRotate)
        {
            // Aims at vectorPath[1], the point after the path's start, so the path must hold at
            // least two points; the turn lerps at ten times deltaTime.
            _guardian.endPosition = _guardian.path.vectorPath[1];
            Quaternion finalRotation = Quaternion.LookRotation(_guardian.endPosition - _guardian.transform.position);
            _guardian.transform.rotation = Quaternion.Lerp(_guardian.transform.rotation, finalRotation, Time.deltaTime * 10.0f);
        }
    }

    public IEnumerator WaitAMoment(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        RayCastAhead(_raycastDistance);
        _isDeciding = false;
    }

    public void CheckinFront()
    {
        // Both branches reach FacePatrolPoint when the previous state is patrol; an unobstructed
        // way also allows it after chase.
        if(_enemyObstructing && _guardian.previousStateName == "PatrolStateGuardian") {
            FacePatrolPoint();
        }
        if(!_enemyObstructing) {
            if (_guardian.previousStateName == "PatrolStateGuardian") {
                FacePatrolPoint();

            }
            if (_guardian.previousStateName == "ChaseStateGuardian") {
                FacePatrolPoint();
            }

        }
    }

    public void FacePatrolPoint()
    {

        // havePath is set before the asynchronous request, so checks in the following frames do
        // not start a second one.
        if (_guardian.path == null && !_guardian.havePath) {
            _guardian.havePath = true;
            _returnPosition = _guardian.originalPosition;
            _seeker.StartPath(_guardian.transform.position, _returnPosition, OnPathComplete);
            _guardian.StartCoroutine(PauseToChangeState(0.5f));
        }
    }

    public IEnumerator PauseToChangeState(float pauseTime)
    {
        yield return new WaitForSeconds(pauseTime);
        ToPatrolState();
    }

    public void RayCastAhead(float rayDistance)
    {
        RaycastHit hit;
        // A hit on anything not tagged Enemy leaves _enemyObstructing as it was; only a miss
        // clears it.
        if(Physics.Raycast(_guardian.eyes.transform.position, _guardian.transform.forward, out hit, rayDistance, _guardian.myLayerMask)) {
            if(hit.collider.tag == "Enemy") {
                _enemyObstructing = true;
            }

        }
        else { _enemyObstructing = false; }
        CheckinFront();
    }

    public void ToPreviousState()
    {
        if(_guardian.previousStateName == "PatrolStateGuardian") 
        {
            if (_guardian.path != null) { _guardian.path = null; }
            _guardian.havePath = false;
            ToPatrolState();
        }
        if(_guardian.previousStateName == "ChaseStateGuardian") 
        {
            if (_guardian.path != null) { _guardian.path = null; }
            _guardian.havePath = false;
            ToChaseState();
        }
    }

    public IEnumerator PauseThenReturn(float seconds) 
    {
        yield return new WaitForSeconds(seconds);
        ToPreviousState();
    }

    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void ToPatrolState()
    {
        _isReadyToRotate = false;
        _enemyObstructing = false;
        _guardian.wayAheadBlockedByGuardian = false;
        _guardian.currentState = _guardian.patrolState;
    }

    public void ToAlertState()
    {
    }

    public void ToChaseState()
    {
        _isReadyToRotate = false;
        _enemyObstructing = false;
        _guardian.wayAheadBlockedByGuardian = false;
        _guardian.currentState = _guardian.chaseState;
    }

    public void ToFightState()
    {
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

    /// <summary>
    /// A path returned with an error is dropped, leaving havePath true and path null, so
    /// FacePatrolPoint does not ask again in this state.
    /// </summary>
    public void OnPathComplete(Path p) {
        if(!p.error) 
        {
            _guardian.path = p;
            _guardian.currentWaypoint = 0;
            _guardian.isReadyToPatrol = true;
            _isReadyToRotate = true;
        }
    }
}
