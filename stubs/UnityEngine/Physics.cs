// Part of the stand-in for the game engine's scripting API: colliders, ray casts and trigger contacts on box bounds (no real physics).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every collider shape becomes a world axis-aligned box: a sphere becomes its bounding cube,
	/// and a mesh becomes its mesh bounds, or an empty box at the origin when it has none. Ray
	/// casts and trigger checks test only these boxes.
	/// </summary>
	public class Collider : Component
	{
		internal bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }

		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		// World axis-aligned box around the local box, with the object's rotation and lossy scale.
		public Bounds bounds { get { return transform.WorldBox(LocalBox); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!Physics.HitsBox(bounds, ray, out d) || d > maxDistance) return false;
			hitInfo = Physics.MakeHit(this, ray, d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override Bounds LocalBox { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool freezeRotation;
		/// <summary>
		/// Both AddForce overloads do nothing here, whereas the engine changes the body's motion.
		/// </summary>
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
		public Rigidbody rigidbody { get { return hitCollider == null ? null : hitCollider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			if (all.Length == 0) return false;
			hitInfo = all[0];
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in ActiveColliders())
			{
				if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float d;
				if (HitsBox(c.bounds, ray, out d) && d <= maxDistance) hits.Add(MakeHit(c, ray, d));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		internal static RaycastHit MakeHit(Collider c, Ray ray, float d)
		{
			RaycastHit h = new RaycastHit();
			h.hitCollider = c;
			h.distance = d;
			h.point = ray.GetPoint(d);
			// The normal is the reversed ray direction, not the surface normal the engine reports.
			h.normal = -ray.direction;
			return h;
		}

		// Slab test of a ray against an axis-aligned box; d is the entry distance. As in the engine, a ray that starts inside a
		// collider does not hit it.
		internal static bool HitsBox(Bounds b, Ray ray, out float d)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			Vector3 o = ray.origin, dir = ray.direction, min = b.min, max = b.max;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = dir[i], lo = min[i], hi = max[i];
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) { d = 0f; return false; }
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { d = 0f; return false; }
			}
			d = tmin;
			return tmin > 0f;
		}

		internal static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in Engine.components.ToArray())
			{
				Collider col = c as Collider;
				if (col != null && col.enabledValue && !col.destroyed && Engine.Live(col.owner) && col.owner.activeInHierarchy) list.Add(col);
			}
			return list;
		}

		// Each frame: OnTriggerEnter(Collider) to both objects when two colliders' boxes start to overlap.
		internal static void CheckTriggers()
		{
			List<Collider> cols = ActiveColliders();
			Bounds[] boxes = new Bounds[cols.Count];
			for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].bounds;
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Any two overlapping colliders on unrelated objects get OnTriggerEnter here.
					// The engine's need for isTrigger or a Rigidbody is not checked, and no stay
					// or exit messages follow.
					if (a.owner == b.owner || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					long key = Math.Min(a.instanceId, b.instanceId) * 4294967296L + Math.Max(a.instanceId, b.instanceId);
					now.Add(key);
					if (!Engine.touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			Engine.touching = now;
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				if (p.Key.destroyed || p.Value.destroyed) continue;
				Engine.SendMessage(p.Key.owner, "OnTriggerEnter", p.Value, SendMessageOptions.DontRequireReceiver);
				if (p.Key.destroyed || p.Value.destroyed) continue;
				Engine.SendMessage(p.Value.owner, "OnTriggerEnter", p.Key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
