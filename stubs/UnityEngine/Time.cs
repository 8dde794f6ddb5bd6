// Part of the stand-in for the game engine's scripting API: frame time, scaled and unscaled.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float time;
		public static float unscaledTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup;
		public static int frameCount;

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = 0f; unscaledDeltaTime = 0f; time = 0f; unscaledTime = 0f; timeScale = 1f;
			realtimeSinceStartup = 0f; frameCount = 0;
		}
	}
}
