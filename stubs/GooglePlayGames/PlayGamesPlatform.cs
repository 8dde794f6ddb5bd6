// Stand-in for the Google Play Games platform (GooglePlayGames.PlayGamesPlatform): activating it makes Social use
// the engine's local platform.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static bool Activated;

		public static void Activate()
		{
			Activated = true;
			Social.Active = new UnityEngine.SocialPlatforms.Local();
			if (DebugLogEnabled)
			{
				Debug.Log("Play Games platform activated");
			}
		}
	}
}
