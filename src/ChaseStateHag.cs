/*
 * Each frame colours the hag's flag green, sets isChasing and moves her toward the player through
 * StatePatternHag.MoveTowards. Once playerInFront is set, she switches to her fight state with
 * isIdling set instead. ToStandingState drops isChasing and hands her to her standing state; the
 * other transitions do nothing.
 */
using UnityEngine;

/// <summary>
/// Hag state that walks toward the player on her own floor, facing him, and fights once he is in
/// front of her.
/// </summary>
public class ChaseStateHag : IHagState {
    private readonly StatePatternHag hag;

    public ChaseStateHag(StatePatternHag statePatternHag) {
        hag = statePatternHag;
    }

    public void UpdateState() {
        hag.meshRendererFlag.material.color = Color.green;
        hag.animator.SetBool("isChasing", true);

        // Checked before moving, so she takes no step on the frame the fight begins.
        if (hag.playerInFront) {
            ToFightState();
            return;
        }
        hag.MoveTowards(hag.playerTarget.transform.position);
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
    }

    public void ToFightState() {
        hag.animator.SetBool("isChasing", false);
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
        hag.animator.SetBool("isChasing", false);
        hag.currentState = hag.standingState;
    }

    public void ToFlourishState() {
    }
}
