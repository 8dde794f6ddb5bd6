/*
 * Plays a pooled spit particle effect that flies to a target, sinks, and then returns itself to
 * the pool. playParticles sets the particle size, then tweens to one unit short of the target on
 * z. Tween completion callbacks chain moveDown and OnRecycle.
 */
using UnityEngine;

public class SpitParticleScript : MonoBehaviour
{
    public const float TWEEN_TIME = 0.25f;
    public ParticleSystem ps;
    public float recycleTime;

    public void playParticles(Vector3 targetPos, bool isBossSpit)
    {
        if (isBossSpit)
        {
            ps.startSize = 10;
        }
        else
        {
            ps.startSize = 1;
        }
        var newPos = new Vector3(targetPos.x, targetPos.y, targetPos.z - 1);
        ps.Play();
        LeanTween.move(gameObject, newPos, TWEEN_TIME).setOnComplete(moveDown);
    }

    private void moveDown()
    {
        LeanTween.moveY(gameObject, transform.position.y - 3, 2f).setOnComplete(OnRecycle);
    }

    private void OnRecycle()
    {
        ps.Stop();
        this.Recycle();
    }
}
