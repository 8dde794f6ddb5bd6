// Part of the stand-in for the game engine's scripting API: legacy animation, animator and clips (state only, nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0f : clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState(); s.name = newName; states.Add(s); }
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
			if (this.clip == null) this.clip = clip;
		}

		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		public bool Play() { return clip != null && Play(NameOf(clip)); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			// The PlayMode is ignored and every other state is turned off, whereas Unity with
			// StopSameLayer stops only the animations on the same layer.
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

		string NameOf(AnimationClip c)
		{
			foreach (AnimationState s in states) if (s.clip == c) return s.name;
			AddClip(c, c.name);
			return c.name;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Any name is stored here, whereas Unity warns and changes nothing when the controller has
		/// no parameter of that name.
		/// </summary>
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
	}
}
