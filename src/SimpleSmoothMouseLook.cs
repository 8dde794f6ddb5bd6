/*
 * Turns the object with smoothed mouse input. While the left button is held, it fires a bullet at
 * most once every FIRE_RATE seconds. Each frame the raw mouse delta is scaled and smoothed, added
 * to an absolute angle and optionally clamped. It is then applied as pitch, then the base
 * orientation, then yaw. On the frame a shot fires, the rotation is left as it is.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class SimpleSmoothMouseLook : MonoBehaviour {
	private const float FIRE_RATE = 0.5f;
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;
	
	public Vector2 targetDirection;
	public Vector2 targetCharacterDirection;
	public Bullet bulletPrefab;
	
	private bool missFrame;
	
	public Vector2 clampInDegrees = new Vector2(360f, 180f);
	public Vector2 sensitivity = new Vector2(2f, 2f);
	public Vector2 smoothing = new Vector2(3f, 3f);
	
	private bool canFire = true;
	
	void Start () {
		targetDirection = transform.localRotation.eulerAngles;
	}
	
	void Update () {
		if(Input.GetMouseButton(0) && canFire)
		{
			bulletPrefab.Spawn(transform.position, transform.rotation);
			// Skips applying rotation this frame only; the mouse delta is still added to the
			// absolute angle.
			missFrame = true;
			canFire = false;
			StartCoroutine("enableFire");
		}
		
		Quaternion targetOrientation = Quaternion.Euler(targetDirection);
		Quaternion targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);
		
		Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
		// The delta is multiplied by sensitivity times smoothing, then lerped by 1/smoothing. For
		// example, with sensitivity 2 and smoothing 3, a raw delta of 1 becomes 6, and the
		// smoothed value moves a third of the way toward it.
		mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));
		
		_smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / smoothing.x);
		_smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / smoothing.y);
		
		_mouseAbsolute += _smoothMouse;
		
		// A limit of 360 or more leaves that axis unclamped. The default 180 on y limits pitch to
		// ±90 degrees.
		if(clampInDegrees.x < 360f)
		{
			_mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);
		}
		
		if(clampInDegrees.y < 360f)
		{
			_mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);
		}
		
		// Pitch turns about the target orientation's right axis, using the negated vertical angle.
		Quaternion xRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right);
		if(!missFrame)
		{
			transform.localRotation = xRotation;
		}
		
		if(!missFrame)
		{
			transform.localRotation *= targetOrientation;
		}
		
		// Yaw turns about world up expressed in local space, worked out after the pitch and base
		// rotation are applied.
		Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(Vector3.up));
		if(!missFrame)
		{
			transform.localRotation *= yRotation;
		}
		
		missFrame = false;
	}
	
	IEnumerator enableFire()
	{
		yield return new WaitForSeconds(FIRE_RATE);
		canFire = true;
	}
}
