// Stand-in for the LeanTween tweening plug-in: the static calls the game's scripts make. The tweens
// run each frame on a hidden object made on first use (see LTDescr).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	private static LeanTweenRunner runner;
	internal static List<LTDescr> tweens = new List<LTDescr>();

	private static LTDescr add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time)
	{
		if (runner == null)
		{
			// First use, or the old runner went with a reset of the engine: start afresh.
			tweens.Clear();
			LTDescr.clearEulers();
			GameObject go = new GameObject("~LeanTween");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTweenRunner>();
		}
		LTDescr tween = new LTDescr(gameObject, kind, to, time);
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.Move, to, time);
	}

	/// <summary>
	/// Moves along a cubic Bezier curve given as start, first control, second control, end.
	/// </summary>
	public static LTDescr move(GameObject gameObject, Vector3[] path, float time)
	{
		LTDescr tween = add(gameObject, LTDescr.Kind.MoveCurve, path[3], time);
		tween.path = (Vector3[])path.Clone();
		return tween;
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveX, new Vector3(to, 0, 0), time);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveY, new Vector3(0, to, 0), time);
	}

	public static LTDescr moveZ(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveZ, new Vector3(0, 0, to), time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveLocalX, new Vector3(to, 0, 0), time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveLocalY, new Vector3(0, to, 0), time);
	}

	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.MoveLocalZ, new Vector3(0, 0, to), time);
	}

	/// <summary>
	/// Turns the world euler angles to the given ones, degree by degree (1080 is three turns).
	/// </summary>
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.Rotate, to, time);
	}

	public static LTDescr rotateX(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.RotateX, new Vector3(to, 0, 0), time);
	}

	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		return add(gameObject, LTDescr.Kind.RotateY, new Vector3(0, to, 0), time);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.RotateLocal, to, time);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, LTDescr.Kind.Scale, to, time);
	}

	/// <summary>
	/// Runs a number from one value to another, handing it and the update parameter to the callback.
	/// </summary>
	public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
	{
		LTDescr tween = add(gameObject, LTDescr.Kind.Value, new Vector3(to, 0, 0), time);
		tween.from = new Vector3(from, 0, 0);
		tween.onUpdateParamCallback = callOnUpdate;
		return tween;
	}

	/// <summary>
	/// Stops every tween of the object where it stands, with no completion call.
	/// </summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in tweens)
		{
			if (tween.gameObject == gameObject)
			{
				tween.cancelled = true;
			}
		}
		tweens.RemoveAll(t => t.cancelled);
	}

	internal static void update(float deltaTime, float unscaledDeltaTime)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.cancelled)
			{
				continue;
			}
			if (tween.gameObject == null)
			{
				tween.cancelled = true;
				continue;
			}
			if (tween.update(tween.useEstimatedTime ? unscaledDeltaTime : deltaTime))
			{
				tween.cancelled = true;
				tweens.Remove(tween);
				if (tween.onComplete != null)
				{
					tween.onComplete();
				}
			}
		}
		tweens.RemoveAll(t => t.cancelled);
	}
}

/// <summary>
/// The hidden behaviour that moves every tween on each frame, on scaled and on unscaled time.
/// </summary>
public class LeanTweenRunner : MonoBehaviour
{
	private float lastRealtime;

	void Awake()
	{
		lastRealtime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		LeanTween.update(Time.deltaTime, now - lastRealtime);
		lastRealtime = now;
	}
}
