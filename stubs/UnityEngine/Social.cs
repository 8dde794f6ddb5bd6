// Part of the stand-in for the game engine's scripting API: the social platform (a local sign-in that succeeds, scores and achievements kept in memory).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// The social platform types are backed by an in-memory local platform that Social.Active
	/// creates on first use unless another is set. Sign-in always succeeds, and reports fail only
	/// before sign-in. Each leaderboard keeps just its last reported score.
	/// </summary>
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser
	{
		bool signedIn;
		public string userName { get { return "Local player"; } }
		public string id { get { return "0"; } }
		public bool authenticated { get { return signedIn; } }
		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			if (callback != null) callback(true);
		}
	}

	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
	}

	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
	}

	// The local platform: sign-in succeeds; reported scores and achievements stay in memory.
	public class Local : ISocialPlatform
	{
		LocalUser user = new LocalUser();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok) scores[board] = score;
			if (callback != null) callback(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok) achievements[achievementID] = progress;
			if (callback != null) callback(ok);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			List<IAchievement> list = new List<IAchievement>();
			foreach (KeyValuePair<string, double> a in achievements)
			{
				Achievement x = new Achievement();
				x.id = a.Key;
				x.percentCompleted = a.Value;
				list.Add(x);
			}
			if (callback != null) callback(list.ToArray());
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			List<IScore> list = new List<IScore>();
			long v;
			if (scores.TryGetValue(leaderboardID, out v))
			{
				Score x = new Score();
				x.leaderboardID = leaderboardID;
				x.value = v;
				list.Add(x);
			}
			if (callback != null) callback(list.ToArray());
		}

		public void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }
		public void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI"); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active
		{
			get { if (active == null) active = new Local(); return active; }
			set { active = value; }
		}
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// This returns 0 without attaching any thread.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}
}
