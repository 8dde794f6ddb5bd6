/*
 * Flies this object through WaypointCam's shared waypoints array in order. Each frame it steers
 * toward the current target and moves forward. When it gets close enough, it retargets the next
 * waypoint, wrapping back to the first after the last.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {

	int currentWaypoint = 0;
	public float rotateSpeed = 1f;
	public float moveSpeed = 10f;
	public float magnitudeMax = 10f;

	// Update is called once per frame
	void Update () {
		if(WaypointCam.waypoints.Length > 0)
		{
			// Local-space offset to the target, used only for the arrival check below.
			Vector3 relativePos = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
																			  WaypointCam.waypoints[currentWaypoint].position.y, 
																			  WaypointCam.waypoints[currentWaypoint].position.z)); 
			Vector3 pos = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
			                          WaypointCam.waypoints[currentWaypoint].position.y,
			                          WaypointCam.waypoints[currentWaypoint].position.z);
			Quaternion rot = Quaternion.LookRotation(pos - transform.position);
			// Slerp turns only part of the way each frame, and movement follows the current
			// forward axis, so the path curves toward each waypoint.
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotateSpeed);
			
			Vector3 trans = transform.TransformDirection(Vector3.forward);
			transform.position += trans * moveSpeed * Time.deltaTime;
			
			// With magnitudeMax 10 and 4 waypoints, arriving within 10 units of index 3 increments
			// to 4, which wraps to 0.
			if(relativePos.magnitude < magnitudeMax)
			{
				currentWaypoint++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
					currentWaypoint = 0;
			}
		}
	}
}
