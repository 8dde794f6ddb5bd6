/*
 * Drives a legacy Animation component through the Idle, Swim, Die and Bite_Attack clips. OnEnable
 * applies the inspector speeds to the clips once. playAnimation maps an AnimState to its clip, can
 * set it to loop, and plays it. The requested state is recorded so getCurrentAnim can report it.
 */
using UnityEngine;

public class SharkAnimScript : MonoBehaviour
{
    public enum AnimState
    {
        SWIM,
        DEATH,
        ATTACK,
        NONE,
        IDLE
    }

    public float idleAnimSpeed, SwimAnimSpeed, DieAnimSpeed, AttackAnimSpeed;
    public Animation anim;

    protected AnimationClip animClip;
    protected AnimState currentState;
    protected bool isSpeedSet;

    private void OnEnable()
    {
        // isSpeedSet limits the speed setup to the first enable, so later re-enables leave clip
        // speeds as they are.
        if (!isSpeedSet)
        {
            isSpeedSet = true;
            anim["Idle"].speed = idleAnimSpeed;
            anim["Swim"].speed = SwimAnimSpeed;
            anim["Die"].speed = DieAnimSpeed;
            anim["Bite_Attack"].speed = AttackAnimSpeed;
        }
    }

    public void stopAnimation()
    {
        anim.Stop();
    }

    public void playAnimation(AnimState animName, bool isLooping)
    {
        // The state is recorded before the switch, so NONE is stored even though it plays nothing
        // and leaves the current clip untouched.
        currentState = animName;
        switch (animName)
        {
            case AnimState.IDLE:
                animClip = anim.GetClip("Idle");
                break;
            case AnimState.SWIM:
                animClip = anim.GetClip("Swim");
                break;
            case AnimState.ATTACK:
                animClip = anim.GetClip("Bite_Attack");
                break;
            case AnimState.DEATH:
                animClip = anim.GetClip("Die");
                break;
            default:
                return;
        }

        // Wrap mode changes only when looping is requested; otherwise the clip keeps whatever wrap
        // mode it already had.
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
