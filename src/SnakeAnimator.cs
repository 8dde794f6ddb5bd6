/*
 * Drives a legacy Animation component for a snake, with extra bite clips when isBoss is set. The
 * first OnEnable resolves attackType to a clip name. Every enable then applies the inspector
 * speeds to the idle, move, death and chosen attack clips. playAnimation maps an AnimState to a
 * clip, optionally sets it to loop, assigns it, plays it, and records the state for
 * getCurrentAnim.
 */
using UnityEngine;

public class SnakeAnimator : MonoBehaviour
{
    public enum AnimState
    {
        SWIM,
        DEATH,
        ATTACK,
        NONE,
        IDLE,
        BITEFORWARD,
        BITEBACKWARD,
        SPIT,
        KILLSHOTATTACK
    }

    public enum AttackType
    {
        Attack1,
        Attack2,
        Attack3
    }

    public float idleAnimSpeed, SwimAnimSpeed, DieAnimSpeed, AttackAnimSpeed;
    public bool isBoss;
    public AttackType attackType = AttackType.Attack1;
    protected string attackClipName;
    public bool isWithFins;

    public Animation anim;

    protected AnimationClip animClip;
    protected AnimState currentState;
    protected bool isSpeedSet;

    private void OnEnable()
    {
        // Only the first enable resolves attackClipName, so a later change to attackType is
        // ignored. The speeds below are reapplied on every enable.
        if (!isSpeedSet)
        {
            setAttackType();
            isSpeedSet = true;
        }

        anim["idle"].speed = idleAnimSpeed;
        anim["move"].speed = SwimAnimSpeed;
        anim["death"].speed = DieAnimSpeed;
        anim[attackClipName].speed = AttackAnimSpeed;
        if (isBoss)
        {
            anim["biteForward"].speed = AttackAnimSpeed;
            anim["biteBack"].speed = AttackAnimSpeed;
            // Runs after the attack speed is set, so a boss whose chosen attack is attack3 ends up
            // at 0.25, not AttackAnimSpeed.
            anim["attack3"].speed = 0.25f;
        }
    }

    /// <summary>
    /// Slows attack1, the clip KILLSHOTATTACK plays, to 0.35. The next OnEnable restores
    /// AttackAnimSpeed only if attack1 is the chosen attack clip.
    /// </summary>
    public void changekillshotspeed()
    {
        anim["attack1"].speed = 0.35f;
    }

    void setAttackType()
    {
        switch (attackType)
        {
            case AttackType.Attack1:
                attackClipName = "attack1";
                break;
            case AttackType.Attack2:
                attackClipName = "attack2";
                break;
            case AttackType.Attack3:
                attackClipName = "attack3";
                break;
        }
    }

    public void stopAnimation()
    {
        anim.Stop();
    }

    public void playAnimation(AnimState animName, bool isLooping)
    {
        currentState = animName;
        switch (animName)
        {
            case AnimState.IDLE:
                animClip = anim.GetClip("idle");
                break;
            case AnimState.SWIM:
                animClip = anim.GetClip("move");
                // SWIM starts move by name right away and plays it again below, after the clip is
                // assigned.
                anim.Play("move");
                break;
            case AnimState.ATTACK:
                animClip = anim.GetClip(attackClipName);
                break;
            case AnimState.DEATH:
                animClip = anim.GetClip("death");
                break;
            case AnimState.BITEFORWARD:
                animClip = anim.GetClip("biteForward");
                break;
            case AnimState.BITEBACKWARD:
                animClip = anim.GetClip("biteBack");
                break;
            // SPIT and KILLSHOTATTACK use fixed clips whatever attackType was chosen.
            case AnimState.SPIT:
                animClip = anim.GetClip("attack2");
                break;
            case AnimState.KILLSHOTATTACK:
                animClip = anim.GetClip("attack1");
                break;
            default:
                return;
        }

        if (isLooping)
        {
            animClip.wrapMode = WrapMode.Loop;
        }

        anim.clip = animClip;
        anim.Play();
    }

    public AnimState getCurrentAnim()
    {
        return currentState;
    }

}
