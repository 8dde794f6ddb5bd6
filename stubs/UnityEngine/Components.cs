// Part of the stand-in for the game engine's scripting API: audio, particles, text meshes, lights and the navigation agent (state only).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop is called, and playOnAwake never starts playback. In
		/// Unity, isPlaying turns false when a clip that does not loop ends, and playOnAwake plays
		/// the clip when the source is enabled.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5f;
		/// <summary>
		/// Play and Stop do nothing in this stub, and playOnAwake is ignored. In Unity they start
		/// and stop emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	// Moves straight to its destination at its speed, once a frame in the update order.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		[NonSerialized] bool hasDestination;
		[NonSerialized] Vector3 target;

		public Vector3 destination
		{
			get { return hasDestination ? target : transform.position; }
			set { target = value; hasDestination = true; }
		}
		public Vector3 velocity;
		public void Stop() { hasDestination = false; velocity = Vector3.zero; }

		internal void Step(float dt)
		{
			if (!hasDestination) return;
			Vector3 from = transform.position;
			Vector3 to = Vector3.MoveTowards(from, target, speed * dt);
			if (updateRotation && (target - from).sqrMagnitude > 1e-6f)
			{
				Vector3 flat = new Vector3(target.x - from.x, 0f, target.z - from.z);
				if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
			}
			velocity = dt > 0f ? (to - from) / dt : Vector3.zero;
			transform.position = to;
			if ((to - target).sqrMagnitude <= stoppingDistance * stoppingDistance + 1e-8f) velocity = Vector3.zero;
		}
	}
}
