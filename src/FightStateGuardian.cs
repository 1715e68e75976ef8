using System.Collections;
using UnityEngine;

/// <summary>
/// The player is beside the guardian: it turns to face the player and attacks while the player is
/// in front (its WeaponManager lands the blows), steps back when the player comes too close, and
/// chases when the player moves off. The player's sword blows are taken here.
/// </summary>
public class FightStateGuardian : IGuardianState
{
    private readonly StatePatternGuardian _guardian;
    private bool _isAttacking;

    readonly int _swordDamage = 10;
    // Farther than this, a player who is not in front has moved off.
    readonly float _besideDistance = 1.5f;

    public FightStateGuardian(StatePatternGuardian statePatternGuardian)
    {
        _guardian = statePatternGuardian;
    }

    public void UpdateState()
    {
        _guardian.currentStateName = "Fight State";
        _guardian.meshRendererFlag.material.color = Color.black;
        _guardian.isFighting = true;
        _guardian.animator.SetBool("isFighting", true);

        TakeBlow();

        if (_guardian.playerTarget == null) {
            ToChaseState();
            return;
        }

        if (_guardian.playerInFront) {
            if (_guardian.distanceToPlayer < _guardian.backStepThreshold) {
                ToBackStepState();
                return;
            }
            // One attack per attack clip length.
            if (!_isAttacking) {
                _isAttacking = true;
                _guardian.animator.SetTrigger("isAttacking");
                _guardian.StartCoroutine(AttackCycle(_guardian.Animation_Attack_Length));
            }
        }
        else if (!_guardian.playerIsOriented && _guardian.distanceToPlayer <= _besideDistance) {
            Vector3 toPlayer = _guardian.playerTargetPosition - _guardian.transform.position;
            toPlayer.y = 0;
            if (toPlayer != Vector3.zero) {
                Quaternion finalRotation = Quaternion.LookRotation(toPlayer);
                _guardian.transform.rotation = Quaternion.Lerp(_guardian.transform.rotation, finalRotation, Time.deltaTime * _guardian.rotateSpeed);
            }
        }
        else {
            ToChaseState();
        }
    }

    public IEnumerator AttackCycle(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        _guardian.animator.ResetTrigger("isAttacking");
        _isAttacking = false;
    }

    /// <summary>
    /// A sword blow (MoonSword_Control sets isTakingDamage and collisionPoint) is blocked or dodged
    /// while those clips play, and otherwise lowers health with a flash, a sound and sparks.
    /// </summary>
    private void TakeBlow()
    {
        if (!_guardian.isTakingDamage) {
            return;
        }
        _guardian.isTakingDamage = false;

        if (_guardian.animator.GetBool("isBlocking") || _guardian.animator.GetBool("isDodging")) {
            _guardian.source.PlayOneShot(_guardian.blockSoundEffect, 1.0f);
            return;
        }

        _guardian.DecrementHealth(_swordDamage);
        _guardian.isFlashing = true;
        _guardian.animator.SetTrigger("isTakingDamage");
        _guardian.source.pitch = Random.Range(_guardian.lowPitchRange, _guardian.highPitchRange);
        _guardian.source.PlayOneShot(_guardian.impactSoundEffect, 1.0f);
        Object.Instantiate(_guardian.damageParticleSystem, _guardian.collisionPoint, Quaternion.identity);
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
        _guardian.isFighting = false;
        _guardian.animator.SetBool("isFighting", false);
        _guardian.path = null;
        _guardian.havePath = false;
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
        _guardian.isFighting = false;
        _guardian.animator.SetBool("isFighting", false);
        _guardian.currentState = _guardian.backStepState;
    }

    public void ToPauseState()
    {
    }
}
