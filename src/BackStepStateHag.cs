/*
 * Moves the hag back toward its start position each frame with the back-step animation on. Once it
 * stands on that position, it hands off to fighting if the player is in front, or to chasing if
 * the player is more than 1 unit away and not in front. Only the chase, fight and standing
 * transitions do anything; the others leave the state as it is.
 */
using UnityEngine;

public class BackStepStateHag : IHagState {
    private readonly StatePatternHag hag;
    private Vector3 targetPosition;

    public BackStepStateHag(StatePatternHag statePatternHag) {
        hag = statePatternHag;
    }

    public void UpdateState() {
        hag.meshRendererFlag.material.color = Color.gray;
        hag.animator.SetBool("isBackStepping", true);
        hag.transform.position = Vector3.MoveTowards(hag.transform.position, hag.startPosition, Time.deltaTime * hag.moveSpeed);
        
        // Exact arrival is reachable because MoveTowards returns the target itself once the
        // remaining distance fits within one step.
        if (hag.transform.position == hag.startPosition) {
            hag.animator.SetBool("isBackStepping", false);
            
            if (hag.playerInFront) {
                ToFightState();
            }

            if (hag.distanceToPlayer > 1.0f && !hag.playerInFront) {
                ToChaseState();
            }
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
        hag.animator.SetBool("isBackStepping", false);
        hag.currentState = hag.chaseState;
    }

    public void ToFightState() {
        hag.animator.SetBool("isBackStepping", false);
        hag.animator.SetBool("isIdling", true);
        hag.currentState = hag.fightState;
    }

	public void ToGiveWayState() {
    }

	public void ToBackStepState() {
    }

    public void ToLevitateState() {
    }

    public void ToStandingState() {
        hag.currentState = hag.standingState;
    }

    public void ToFlourishState() {
    }
}
