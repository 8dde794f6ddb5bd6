/*
 * Each enable resets the scale to one, then each frame scales uniformly to 1 minus the curve at
 * elapsed/duration (a curve value of 0.25 gives 0.75) until duration passes, then calls Recycle on
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
	public AnimationCurve animationCurve;
	public float duration;

	void OnEnable()
	{
		StartCoroutine(Shrink());
	}

	IEnumerator Shrink()
	{
		transform.localScale = Vector3.one;
		var elapsed = 0.0f;

		while (elapsed < duration)
		{
			var scale = 1.0f - animationCurve.Evaluate(elapsed / duration);
			transform.localScale = new Vector3(scale, scale, scale);
			elapsed += Time.deltaTime;
			yield return 0;
		}
		this.Recycle<Explosion>();
	}
}
