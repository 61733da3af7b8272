// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (not the real engine): a local, in-memory platform with no network.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		static ISocialPlatform active;

		/// <summary>
		/// Engine.Reset drops the active platform, so the next access makes a new, signed-out local
		/// platform with no achievements or scores; Unity has no such reset.
		/// </summary>
		static Social() { Engine.OnReset += () => active = null; }

		// As in Unity, a local platform is active until another one is set (PlayGamesPlatform.Activate).
		public static ISocialPlatform Active {
			get { return active ?? (active = new LocalPlatform()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void LoadAchievements(Action<IAchievement[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface IUserProfile {
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	class LocalUser : ILocalUser {
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "LocalPlayer" : ""; } }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			if (callback != null) callback(true);
		}
	}

	class Achievement : IAchievement {
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
	}

	// What a signed-in local user reported, kept in memory: per achievement the highest progress, per board the best score.
	class LocalPlatform : ISocialPlatform {
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		internal readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public ILocalUser localUser { get { return user; } }

		public void LoadAchievements(Action<IAchievement[]> callback) {
			IAchievement[] list = user.authenticated ? new List<IAchievement>(achievements.Values).ToArray() : new IAchievement[0];
			if (callback != null) callback(list);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (user.authenticated) {
				Achievement a;
				if (!achievements.TryGetValue(achievementID, out a)) achievements[achievementID] = a = new Achievement { id = achievementID };
				a.percentCompleted = Math.Max(a.percentCompleted, progress);
			}
			if (callback != null) callback(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (user.authenticated) {
				long best;
				if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			}
			if (callback != null) callback(user.authenticated);
		}

		public void ShowAchievementsUI() { Console.WriteLine("Social: achievements UI (" + achievements.Count + " kept)"); }

		public void ShowLeaderboardUI() { Console.WriteLine("Social: leaderboard UI"); }
	}
}
