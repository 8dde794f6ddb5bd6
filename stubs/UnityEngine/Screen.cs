// Part of the stand-in for the game engine's scripting API: the screen's size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

}
