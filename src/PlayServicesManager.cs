/*
 * Wraps Unity's Social API for leaderboards and achievements. Score reports and achievement
 * unlocks do nothing unless the local user is signed in, while the show methods open the platform
 * UI without that check. Each report's result goes to a callback that only logs it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;



public class PlayServicesManager
{
	/// <summary>
	/// Leaderboard and achievement identifiers, passed as the id arguments below.
	/// </summary>
	public const string LEADERBOARD_ID_LEVEL			= "LEADERBOARD_ID_LEVEL_PLACEHOLDER";
	public const string LEADERBOARD_ID_XP				= "LEADERBOARD_ID_XP_PLACEHOLDER";
	public const string ACHIEVEMENT_FIRST_KILL			= "ACHIEVEMENT_FIRST_KILL_PLACEHOLDER";
	public const string ACHIEVEMENT_FIVE_KILL			= "ACHIEVEMENT_FIVE_KILL_PLACEHOLDER";
	public const string ACHIEVEMENT_TEN_KILL			= "ACHIEVEMENT_TEN_KILL_PLACEHOLDER";
	public const string ACHIEVEMENT_FIFTY_KILL			= "ACHIEVEMENT_FIFTY_KILL_PLACEHOLDER";
	public const string ACHIEVEMENT_FIRST_UPGRADE		= "ACHIEVEMENT_FIRST_UPGRADE_PLACEHOLDER";
	public const string ACHIEVEMENT_FULLY_UPGRADE_FIRST_GUN		= "ACHIEVEMENT_FULLY_UPGRADE_FIRST_GUN_PLACEHOLDER";
	public const string ACHIEVEMENT_BOUGHT_ALL_GUNS		= "ACHIEVEMENT_BOUGHT_ALL_GUNS_PLACEHOLDER";
	public const string ACHIEVEMENT_FULLY_UPGRADE_ALL_GUNS		= "ACHIEVEMENT_FULLY_UPGRADE_ALL_GUNS_PLACEHOLDER";
	public const string ACHIEVEMENT_ONE_BOSSES		= "ACHIEVEMENT_ONE_BOSSES_PLACEHOLDER";
	public const string ACHIEVEMENT_TWO_BOSSES		= "ACHIEVEMENT_TWO_BOSSES_PLACEHOLDER";
	public const string ACHIEVEMENT_FIVE_BOSSES		= "ACHIEVEMENT_FIVE_BOSSES_PLACEHOLDER";
	public const string ACHIEVEMENT_TEN_BOSSES		= "ACHIEVEMENT_TEN_BOSSES_PLACEHOLDER";
	public const string ACHIEVEMENT_TWENTY_BOSSES		= "ACHIEVEMENT_TWENTY_BOSSES_PLACEHOLDER";
	
    public static void SubmitScore(int score, string leaderboardId)
    {
		if(!Social.localUser.authenticated)
		{
			return;
		}
		
        // The result arrives asynchronously in OnSubmitScore; a failed report is only logged and
        // not retried.
        Social.ReportScore(score, leaderboardId, OnSubmitScore);
    }

    private static void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }

    public static void ShowLeaderboard()
    {
		// Opens the general leaderboard view, since no board id is passed.
		Social.ShowLeaderboardUI(); 
    }

    public static void UnlockAchievement(string achievementId)
    {
		if(!Social.localUser.authenticated)
		{
			return;
		}
		
		// Reporting 100 percent progress marks the achievement as fully unlocked.
		Social.ReportProgress(achievementId, 100.0, OnUnlockAC);
    }

	public static void OnUnlockAC(bool result)
	{
		Debug.Log("OnUnlockAC "+result);
	}

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
