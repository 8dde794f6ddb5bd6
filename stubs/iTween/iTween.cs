// Stand-in for the iTween animation plug-in: placing an object on a path of points, MoveTo with its
// hashtable of settings, ShakeRotation and LookTo. Each animation runs on a component added to the
// animated object, which it moves each frame and then removes.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private enum Kind { Move, Shake, Look }

	private Kind kind;
	private float time;
	private float passed;
	private bool isLocal;
	private Vector3 from;
	private Vector3 to;
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private string onComplete;

	/// <summary>
	/// Puts the object at the given fraction (0 to 1) of the path's length, walked point by point.
	/// </summary>
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		float length = 0f;
		for (int i = 1; i < path.Length; i++)
		{
			length += Vector3.Distance(path[i - 1].position, path[i].position);
		}
		float left = Mathf.Clamp(percent, 0f, 1f) * length;
		for (int i = 1; i < path.Length; i++)
		{
			float step = Vector3.Distance(path[i - 1].position, path[i].position);
			if (left <= step && step > 0f)
			{
				target.transform.position = Vector3.Lerp(path[i - 1].position, path[i].position, left / step);
				return;
			}
			left -= step;
		}
		target.transform.position = path[path.Length - 1].position;
	}

	/// <summary>
	/// Moves the object to "position" in "time" seconds ("islocal": in its parent's space), then sends
	/// the "oncomplete" message to it. The only "easetype" the game uses is linear.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.Move;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.onComplete = args.ContainsKey("oncomplete") ? (string)args["oncomplete"] : null;
	}

	/// <summary>
	/// Shakes the object's local rotation by up to amount degrees on each axis, fading out over
	/// time, then puts it back.
	/// </summary>
	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.Shake;
		tween.from = target.transform.localEulerAngles;
		tween.to = amount;
		tween.time = time;
	}

	/// <summary>
	/// Turns the object over time until it faces the given point.
	/// </summary>
	public static void LookTo(GameObject target, Vector3 looktarget, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.Look;
		tween.fromRotation = target.transform.rotation;
		tween.toRotation = Quaternion.LookRotation(looktarget - target.transform.position);
		tween.time = time;
	}

	void Update()
	{
		passed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp(passed / time, 0f, 1f) : 1f;
		switch (kind)
		{
		case Kind.Move:
			if (isLocal)
			{
				transform.localPosition = Vector3.Lerp(from, to, t);
			}
			else
			{
				transform.position = Vector3.Lerp(from, to, t);
			}
			break;
		case Kind.Shake:
			if (t < 1f)
			{
				float fade = 1f - t;
				transform.localEulerAngles = from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * fade;
			}
			else
			{
				transform.localEulerAngles = from;
			}
			break;
		case Kind.Look:
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
			break;
		}
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
			if (onComplete != null)
			{
				gameObject.SendMessage(onComplete);
			}
		}
	}
}
