// Part of the stand-in for the game engine's scripting API: cameras with a plain perspective projection (no drawing).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;

		// The enabled camera of an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
					if (((Camera)o).enabled && ((Camera)o).gameObject.CompareTag("MainCamera")) return (Camera)o;
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic)
			{
				float k = Screen.height * 0.5f / orthographicSize;
				return new Vector3(Screen.width * 0.5f + d.x * k, Screen.height * 0.5f + d.y * k, d.z);
			}
			float f = Focal;
			return new Vector3(Screen.width * 0.5f + d.x / d.z * f, Screen.height * 0.5f + d.y / d.z * f, d.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				float k = orthographicSize / (Screen.height * 0.5f);
				Vector3 o = transform.TransformPoint(new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, 0f));
				return new Ray(o, transform.forward);
			}
			float f = Focal;
			Vector3 dir = transform.rotation * new Vector3((position.x - Screen.width * 0.5f) / f, (position.y - Screen.height * 0.5f) / f, 1f);
			// The ray here starts at the camera's own position, while Unity starts a perspective
			// ray on the near clip plane.
			return new Ray(transform.position, dir);
		}
	}
}
