/*
 * Turns the turret toward the point where the mouse ray hits a horizontal plane through the
 * turret, and fires pooled bullets from the gun on click.
 */
using UnityEngine;

public class Turret : MonoBehaviour {
	public Bullet bulletPrefab;
	public Transform gun;
	
	void Start () {
		// Pools must exist before Spawn is called in Update.
		bulletPrefab.CreatePool();
		bulletPrefab.explosionPrefab.CreatePool();
	}
	
	void Update () {
		Plane groundPlane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float distance;
		// If the ray misses the plane, the aim stays the same and clicks that frame do not fire.
		if(groundPlane.Raycast(ray, out distance))
		{
			Vector3 direction = Vector3.Normalize(ray.GetPoint(distance) - transform.position);
			Quaternion lookRotation = Quaternion.LookRotation(direction);
			// Lerping by 10 × deltaTime turns the turret smoothly instead of snapping it.
			transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, 10f * Time.deltaTime);
			if(Input.GetMouseButtonDown(0))
			{
				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}
	}
}
