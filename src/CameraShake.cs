/*
 * Jitters a transform around the local position recorded on enable. shakeCamera loads shake into a
 * counter. Each frame while it is positive, the position is offset randomly by up to shakeAmount,
 * and it snaps back once the counter runs out.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Transform camTransform;
	public float shake;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	public float shakeCounter;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	public void shakeCamera()
	{
		shakeCounter = shake;
	}
	
	void OnEnable()
	{
		shakeCounter = 0.0f;
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{
		if (shakeCounter > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			// Example: shake 0.5 with decreaseFactor 1 lasts about half a second.
			shakeCounter -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeCounter = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
