/*
 * Publishes the Transforms of this object and all its descendants as the static waypoints array,
 * including the root itself first. It draws each one as gizmo spheres in the editor.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {

		public static Transform[] waypoints;
		public Color WaypointsColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
		public bool draw = true;

		// Use this for initialization
		void Awake () {
			waypoints = this.gameObject.GetComponentsInChildren<Transform>();
		}

		void OnDrawGizmos(){
		if (draw == true) {
						
						// Refetched here as well, so edit-mode gizmos follow hierarchy changes;
						// this also replaces the shared static array.
						waypoints = this.gameObject.GetComponentsInChildren<Transform>();
						foreach (Transform waypoint in waypoints) {
								Gizmos.color = WaypointsColor;
								Gizmos.DrawSphere (waypoint.position, 1f);	
								Gizmos.color = WaypointsColor;
								Gizmos.DrawWireSphere (waypoint.position, 6f);
						}
				}
		}
}
