/*
 * Keeps this object orbiting the object tagged "Cube". Start snaps it onto a sphere of `radius`
 * around that center. Each Update turns it around `axis` through the center, adds a small extra
 * yaw, then eases it back toward `radius` distance.
 */
using UnityEngine;

public class PlaneAroundScript : MonoBehaviour {

	public Transform center = null;
	private GameObject cube;
	public Vector3 desiredPosition;
	public Vector3 axis = Vector3.up;
	public float radius = 2.0f;
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80.0f;
	
	void Start () {
		
		cube = GameObject.FindWithTag("Cube");
		center = cube.transform;
		// Keeps the current direction from the center but sets the distance to `radius`, e.g.
		// (4,0,0) around the origin with radius 2 becomes (2,0,0).
		transform.position = (transform.position - center.position).normalized * radius + center.position;
		radius = 2.0f;
		
	}
	void Update () {
		
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		Vector3 _desiredLocalRotation = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(_desiredLocalRotation.x,_desiredLocalRotation.y + rotationSpeed * Time.deltaTime/360,
		                                         _desiredLocalRotation.z);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		// Drift away from the radius is corrected by at most radiusSpeed × deltaTime per frame.
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
		
	}
}
