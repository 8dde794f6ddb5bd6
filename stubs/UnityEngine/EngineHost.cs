// Part of the stand-in for the game engine's scripting API: the host's side of it (scene building, frames, input, the data folder).
// The game's scripts never name this class; the host program and the tests drive the engine through it.
using System;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;
		public static float FrameSeconds = 1f / 30f;
		public static string DataPath = DefaultDataPath();
		internal static bool quitRequested;
		internal static string openedURL;

		static string DefaultDataPath()
		{
			string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			if (!string.IsNullOrEmpty(env)) return env;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "swamp-shooter");
		}

		// Destroys every object, clears pending loads, invokes and input; clocks to 0, timeScale 1, no scene. Keeps PlayerPrefs.
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			Time.Reset();
			Application.loadedLevelNameValue = "";
			quitRequested = false;
			openedURL = null;
			Social.Active = null;
		}

		public static void BeginBuild() { Engine.buildDepth++; }
		public static void EndBuild() { Engine.EndBuild(); }

		public static void LoadScene(string name) { Engine.LoadScene(name); }

		public static GameObject AsPrefab(GameObject go)
		{
			go.isAsset = true;
			Engine.Refresh(go);
			return go;
		}

		public static void Frame(Action input = null) { Engine.Frame(input); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameSeconds);
			if (frames < 1 && seconds > 0f) frames = 1;
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static void ApplicationPause(bool paused)
		{
			Engine.BroadcastToActive("OnApplicationPause", paused);
			if (paused) PlayerPrefs.Save();
		}

		public static void PassRealtime(float seconds) { Time.realtimeSinceStartup += seconds; }

		public static bool QuitRequested { get { return quitRequested; } }
		public static string OpenedURL { get { return openedURL; } }

		public static void KeyDown(KeyCode key) { Input.Press(key, true); }
		public static void KeyUp(KeyCode key) { Input.Press(key, false); }
		public static void MousePosition(Vector3 position) { Input.mouse = position; }
		public static void MouseButton(int button, bool held) { Input.Press(KeyCode.Mouse0 + button, held); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
	}
}
