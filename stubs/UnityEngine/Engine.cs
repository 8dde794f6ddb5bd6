// Part of the stand-in for the game engine's scripting API: the runtime that keeps the objects and runs the scripts' life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static HashSet<long> touching = new HashSet<long>();
		internal static int buildDepth;
		internal static int frameCount;
		internal static string pendingLoad;
		static int nextOrder;

		internal class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void RegisterComponent(Component c) { c.order = ++nextOrder; components.Add(c); }

		internal static bool IsAsset(GameObject go)
		{
			for (Transform t = go.transformComponent; t != null; t = t.parentTransform) if (t.owner.isAsset) return true;
			return false;
		}

		internal static bool Live(GameObject go) { return go != null && !go.destroyed && !IsAsset(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (Live(go)) yield return go;
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> list = new List<Object>();
			if (typeof(GameObject).IsAssignableFrom(type))
			{
				foreach (GameObject go in LiveObjects()) if (go.activeInHierarchy) list.Add(go);
				return list;
			}
			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed && type.IsInstanceOfType(c) && Live(c.owner) && c.owner.activeInHierarchy) list.Add(c);
			}
			return list;
		}

		// ---- magic methods, found by reflection and cached per type

		static Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> cache;
			if (!methodCache.TryGetValue(type, out cache)) methodCache[type] = cache = new Dictionary<string, MethodInfo>();
			string key = name + "/" + argCount;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AnyInstance))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
			cache[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) return null;
			return Invoke(b, m, null);
		}

		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			if (m == null) return null;
			return Invoke(b, m, new object[] { arg });
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(b, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && m.ReturnType == typeof(IEnumerator) && (m.Name == "Start" || m.Name.StartsWith("On"))) Engine.StartCoroutine(b, routine, m.Name);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// ---- life cycle

		internal static bool Building { get { return buildDepth > 0; } }

		internal static void Refresh(GameObject go)
		{
			// While a build is open, no Awake or OnEnable runs, and EndBuild catches up every
			// behaviour. Unity calls them as soon as a component is added to an active object.
			if (Building || go == null || go.destroyed) return;
			foreach (GameObject g in go.transformComponent.Walk(true))
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null) RefreshBehaviour(b);
				}
		}

		internal static void RefreshBehaviour(MonoBehaviour b)
		{
			if (b.destroyed || b.owner == null || b.owner.destroyed) return;
			bool active = !IsAsset(b.owner) && b.owner.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed || b.owner.destroyed) return;
				active = !IsAsset(b.owner) && b.owner.activeInHierarchy;
			}
			bool should = active && b.enabledValue;
			if (should && !b.enableRan)
			{
				b.enableRan = true;
				Call(b, "OnEnable");
			}
			else if (!should && b.enableRan)
			{
				b.enableRan = false;
				Call(b, "OnDisable");
			}
			if (!active) StopCoroutines(b, c => true);
		}

		internal static void EndBuild()
		{
			if (buildDepth > 0) buildDepth--;
			if (Building) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) RefreshBehaviour(b);
			}
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabledValue && b.owner != null && !b.owner.destroyed && b.owner.activeInHierarchy && !IsAsset(b.owner);
		}

		static void ForEachRunning(string method)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !Runs(b) || !b.started) continue;
				Call(b, method);
			}
		}

		internal static void BroadcastToActive(string method, object arg)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && Runs(b)) Call(b, method, arg);
			}
		}

		internal static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.started || !Runs(b)) continue;
					b.started = true;
					again = true;
					Call(b, "Start");
				}
			}
		}

		static float fixedAccumulator;

		// input: the player's touch, handled after this frame's Start calls.
		internal static void Frame(Action input = null)
		{
			frameCount++;
			// Each frame advances time by the fixed EngineHost.FrameSeconds, not by measured
			// wall-clock time as in Unity, so the same inputs give the same run.
			float dt = EngineHost.FrameSeconds;
			Time.BeginFrame(dt);
			Input.BeginFrame();
			RunStarts();
			if (input != null) input();
			if (Time.timeScale > 0f)
			{
				fixedAccumulator += Time.deltaTime;
				float frameDelta = Time.deltaTime;
				while (fixedAccumulator >= Time.fixedDeltaTime)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					ForEachRunning("FixedUpdate");
					ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
				}
				Time.deltaTime = frameDelta;
			}
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) { if (b.started && Runs(b)) Call(b, "Update"); }
				else if (c is NavMeshAgent && Runs((Behaviour)c)) ((NavMeshAgent)c).Step(Time.deltaTime);
			}
			ResumeCoroutines(c =>
			{
				if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeTime;
				if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
				if (c.waitFor is WaitForFixedUpdate || c.waitFor is WaitForEndOfFrame) return false;
				return c.stepFrame < frameCount;
			});
			RunInvokes();
			// Trigger checks run once per frame here, after Update, coroutines and invokes. Unity
			// sends trigger messages from its physics step alongside FixedUpdate.
			Physics.CheckTriggers();
			ForEachRunning("LateUpdate");
			// OnGUI is called once per frame here. Unity calls it at least twice per frame, for
			// layout and for repaint, and again for each input event.
			ForEachRunning("OnGUI");
			ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame);
			RunDestroys(false);
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
			Input.EndFrame();
			PlayerPrefs.FlushNowAndThen();
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (b.owner == null || b.destroyed || !b.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (b.owner == null ? "" : b.owner.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = b;
			c.routine = routine;
			c.methodName = methodName;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// The one-argument method when a value is given, else the one without arguments, else the one-argument one.
		static MethodInfo FindReceiver(Type type, string methodName, object value)
		{
			MethodInfo m = value != null ? FindMethod(type, methodName, 1) : null;
			if (m == null) m = FindMethod(type, methodName, 0);
			if (m == null) m = FindMethod(type, methodName, 1);
			return m;
		}

		internal static IEnumerator CallForRoutine(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = FindReceiver(b.GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (b.owner == null || !b.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (b.owner == null ? "" : b.owner.name) + "' is inactive!");
				return null;
			}
			try
			{
				return (IEnumerator)m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		static void Step(Coroutine c)
		{
			c.stepFrame = frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object y = c.routine.Current;
			c.waitFor = y;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) c.resumeTime = Time.time + w.seconds;
		}

		static void ResumeCoroutines(Predicate<Coroutine> ready)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || c.owner.owner.destroyed || !c.owner.owner.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (ready(c)) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == b && which(c))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		// ---- invokes

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = b;
			e.method = method;
			e.time = Time.time + time;
			e.repeat = repeat;
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour b, string method)
		{
			invokes.RemoveAll(e => e.owner == b && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			return invokes.Exists(e => e.owner == b && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (Time.time < e.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else invokes.Remove(e);
				if (FindMethod(e.owner.GetType(), e.method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.owner, e.method);
			}
		}

		// ---- messages

		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = FindReceiver(b.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object arg = value;
				if (m.GetParameters().Length == 1 && arg == null && m.GetParameters()[0].ParameterType.IsValueType)
					arg = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
				Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- destroying

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj.destroyPending) return;
			obj.destroyPending = true;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void RunDestroys(bool all)
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
			{
				if (!all && p.Value > Time.time) continue;
				pendingDestroys.Remove(p);
				if (!p.Key.destroyed) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>(go.transformComponent.Walk(true));
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.enableRan) { b.enableRan = false; Call(b, "OnDisable"); }
					}
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.awoken && !b.destroyed) Call(b, "OnDestroy");
					}
				Transform parent = go.transformComponent.parentTransform;
				if (parent != null) parent.children.Remove(go.transformComponent);
				go.transformComponent.parentTransform = null;
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null && b.enableRan) { b.enableRan = false; Call(b, "OnDisable"); }
				if (b != null && b.awoken && !b.destroyed) Call(b, "OnDestroy");
				if (comp.owner != null) comp.owner.components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				StopCoroutines(b, x => true);
				invokes.RemoveAll(e => e.owner == b);
			}
		}

		// ---- scenes

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transformComponent.parentTransform == null && !go.keepOnLoad && !go.isAsset) DestroyNow(go);
			Application.loadedLevelNameValue = name;
			buildDepth++;
			try
			{
				if (EngineHost.SceneBuilder != null) EngineHost.SceneBuilder(name);
			}
			finally { EndBuild(); }
		}

		internal static void Reset()
		{
			buildDepth = 0;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transformComponent.parentTransform == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			touching.Clear();
			pendingLoad = null;
			frameCount = 0;
			fixedAccumulator = 0f;
		}
	}
}
