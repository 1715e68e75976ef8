using System.Collections;
using UnityEngine;

/// <summary>
/// Hag state beside the player: she takes where she stands as her start, lunges at him for the
/// first half of her attack clip (bringing her claw within reach), and steps back to her start
/// when the clip ends.
/// </summary>
public class FightStateHag : IHagState {
    private readonly StatePatternHag hag;
    private bool isAttacking;
    private bool isLunging;

    public FightStateHag(StatePatternHag statePatternHag) {
        hag = statePatternHag;
    }

    public void UpdateState() {
        hag.meshRendererFlag.material.color = Color.red;

        if (!isAttacking) {
            isAttacking = true;
            hag.startPosition = hag.transform.position;
            hag.StartCoroutine(Attack(hag.Animation_Attack_Length));
        }

        if (isLunging) {
            hag.MoveTowards(hag.playerTarget.transform.position);
        }
        else {
            hag.FacePlayer();
        }
    }

    public IEnumerator Attack(float seconds) {
        hag.animator.SetBool("isIdling", false);
        hag.animator.SetTrigger("isAttacking");
        isLunging = true;
        yield return new WaitForSeconds(seconds / 2f);
        isLunging = false;
        yield return new WaitForSeconds(seconds / 2f);
        ToBackStepState();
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
    }

    public void ToGiveWayState() {
    }

    public void ToBackStepState() {
        isAttacking = false;
        hag.currentState = hag.backStepState;
    }

    public void ToLevitateState() {
    }

    public void ToStandingState() {
    }

    public void ToFlourishState() {
    }
}
