/*
 * Runs one delayed particle burst: animate waits startDelay seconds, turns the emitter on for
 * animTime seconds, then switches it off and returns the object through Recycle.
 */
using UnityEngine;
using System.Collections;

public class DeathBloodParticleScript : MonoBehaviour
{
    public ParticleEmitter emitter;
    public float startDelay;
    public float animTime;
    public void animate()
    {
        StartCoroutine(animateRoutine());
    }

    IEnumerator animateRoutine()
    {
        yield return new WaitForSeconds(startDelay);
        emitter.emit = true;

        yield return new WaitForSeconds(animTime);
        recycle();
    }

    void recycle()
    {
        // Emission is stopped before recycling so a reused object starts silent.
        emitter.emit = false;
        this.Recycle<DeathBloodParticleScript>();
    }

}
