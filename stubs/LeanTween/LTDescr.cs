// Stand-in for the LeanTween tweening plug-in: one running tween and the settings the game's scripts
// chain onto it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal enum Kind { Move, MoveCurve, MoveX, MoveY, MoveZ, MoveLocalX, MoveLocalY, MoveLocalZ, Rotate, RotateX, RotateY, RotateLocal, Scale, Value }

	private enum Loop { None, Clamp, PingPong }

	// The euler angles each transform was last turned to by a tween, so that turns past 90 degrees
	// and two turns on different axes at once are not undone by reading the angles back.
	private static Dictionary<Transform, Vector3> worldEulers = new Dictionary<Transform, Vector3>();
	private static Dictionary<Transform, Vector3> localEulers = new Dictionary<Transform, Vector3>();

	internal GameObject gameObject;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3[] path;
	internal bool cancelled;
	internal bool useEstimatedTime;
	internal Action onComplete;
	internal Action<float, object> onUpdateParamCallback;

	private Kind kind;
	private Transform trans;
	private float time;
	private float delay;
	private float passed;
	private bool started;
	private bool backward;
	private LeanTweenType ease = LeanTweenType.linear;
	private Loop loop = Loop.None;
	private int loopCount;		// plays (legs, for ping-pong) left; -1 forever
	private Action<float> onUpdate;
	private object onUpdateParam;

	internal LTDescr(GameObject gameObject, Kind kind, Vector3 to, float time)
	{
		this.gameObject = gameObject;
		this.trans = gameObject.transform;
		this.kind = kind;
		this.to = to;
		this.time = time;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		loop = Loop.PingPong;
		if (loopCount == 0)
		{
			loopCount = -1;
		}
		return this;
	}

	public LTDescr setLoopClamp()
	{
		loop = Loop.Clamp;
		if (loopCount == 0)
		{
			loopCount = -1;
		}
		return this;
	}

	/// <summary>
	/// How many times the tween plays (clamp loop: from the start each time).
	/// </summary>
	public LTDescr setRepeat(int repeat)
	{
		loopCount = repeat;
		if (loop == Loop.None)
		{
			loop = Loop.Clamp;
		}
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>
	/// Runs on unscaled time, so it goes on while the game is slowed or paused.
	/// </summary>
	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// Called after each step with the eased fraction (the value itself for a value tween).
	/// </summary>
	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	public LTDescr setOnUpdateParam(object onUpdateParam)
	{
		this.onUpdateParam = onUpdateParam;
		return this;
	}

	internal static void clearEulers()
	{
		worldEulers.Clear();
		localEulers.Clear();
	}

	private static Vector3 getEuler(Transform t, bool local)
	{
		Vector3 euler;
		Dictionary<Transform, Vector3> eulers = local ? localEulers : worldEulers;
		if (eulers.TryGetValue(t, out euler) && Quaternion.Euler(euler) == (local ? t.localRotation : t.rotation))
		{
			return euler;
		}
		return local ? t.localEulerAngles : t.eulerAngles;
	}

	private static void setEuler(Transform t, bool local, Vector3 euler)
	{
		if (local)
		{
			t.localEulerAngles = euler;
			localEulers[t] = euler;
		}
		else
		{
			t.eulerAngles = euler;
			worldEulers[t] = euler;
		}
	}

	/// <summary>
	/// Moves the tween on by deltaTime seconds; true when it has finished.
	/// </summary>
	internal bool update(float deltaTime)
	{
		if (delay > 0f)
		{
			delay -= deltaTime;
			if (delay > 0f)
			{
				return false;
			}
			deltaTime = -delay;
		}
		if (!started)
		{
			started = true;
			from = start();
		}
		passed += deltaTime;
		float ratio = time > 0f ? Mathf.Clamp(passed / time, 0f, 1f) : 1f;
		float eased = easing(backward ? 1f - ratio : ratio);
		apply(eased);
		if (onUpdateParamCallback != null)
		{
			onUpdateParamCallback(from.x + (to.x - from.x) * eased, onUpdateParam);
		}
		if (onUpdate != null)
		{
			onUpdate(kind == Kind.Value ? from.x + (to.x - from.x) * eased : eased);
		}
		if (ratio < 1f)
		{
			return false;
		}
		if (loop == Loop.None || loopCount == 1)
		{
			return true;
		}
		if (loopCount > 1)
		{
			loopCount--;
		}
		passed = time > 0f ? passed - time : 0f;
		if (loop == Loop.PingPong)
		{
			backward = !backward;
		}
		return false;
	}

	private Vector3 start()
	{
		switch (kind)
		{
		case Kind.Move: case Kind.MoveX: case Kind.MoveY: case Kind.MoveZ:
			return trans.position;
		case Kind.MoveLocalX: case Kind.MoveLocalY: case Kind.MoveLocalZ:
			return trans.localPosition;
		case Kind.Rotate: case Kind.RotateX: case Kind.RotateY:
			return getEuler(trans, false);
		case Kind.RotateLocal:
			return getEuler(trans, true);
		case Kind.Scale:
			return trans.localScale;
		default:
			return from;
		}
	}

	private void apply(float t)
	{
		Vector3 v = from + (to - from) * t;
		Vector3 p;
		switch (kind)
		{
		case Kind.Move:
			trans.position = v;
			break;
		case Kind.MoveCurve:
			float u = 1f - t;
			// Only the first four path points form the curve here, so any points past the fourth
			// are ignored, whereas LeanTween strings further sets of four points together as more
			// curve segments.
			trans.position = path[0] * (u * u * u) + path[1] * (3f * u * u * t) + path[2] * (3f * u * t * t) + path[3] * (t * t * t);
			break;
		case Kind.MoveX:
			p = trans.position;
			trans.position = new Vector3(v.x, p.y, p.z);
			break;
		case Kind.MoveY:
			p = trans.position;
			trans.position = new Vector3(p.x, v.y, p.z);
			break;
		case Kind.MoveZ:
			p = trans.position;
			trans.position = new Vector3(p.x, p.y, v.z);
			break;
		case Kind.MoveLocalX:
			p = trans.localPosition;
			trans.localPosition = new Vector3(v.x, p.y, p.z);
			break;
		case Kind.MoveLocalY:
			p = trans.localPosition;
			trans.localPosition = new Vector3(p.x, v.y, p.z);
			break;
		case Kind.MoveLocalZ:
			p = trans.localPosition;
			trans.localPosition = new Vector3(p.x, p.y, v.z);
			break;
		case Kind.Rotate:
			setEuler(trans, false, v);
			break;
		case Kind.RotateX:
			p = getEuler(trans, false);
			setEuler(trans, false, new Vector3(v.x, p.y, p.z));
			break;
		case Kind.RotateY:
			p = getEuler(trans, false);
			setEuler(trans, false, new Vector3(p.x, v.y, p.z));
			break;
		case Kind.RotateLocal:
			setEuler(trans, true, v);
			break;
		case Kind.Scale:
			trans.localScale = v;
			break;
		}
	}

	private float easing(float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
		case LeanTweenType.easeOutBack:
			t -= 1f;
			return 1f + (back + 1f) * t * t * t + back * t * t;
		case LeanTweenType.easeInBack:
			return (back + 1f) * t * t * t - back * t * t;
		case LeanTweenType.easeInOutCirc:
			if (t < 0.5f)
			{
				return (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f;
			}
			return (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
		default:
			return t;
		}
	}
}
