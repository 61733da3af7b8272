// Stand-in for the Google Play Games plugin (not the real one): PlayGamesPlatform is the local, in-memory social platform, no network.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;

		static PlayGamesPlatform() { Engine.OnReset += () => instance = null; }

		readonly LocalPlatform local = new LocalPlatform();
		string defaultBoard;

		public static PlayGamesPlatform Activate() {
			if (instance == null) instance = new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public void SetDefaultLeaderboardForUI(string lbid) { defaultBoard = lbid; }

		public ILocalUser localUser { get { return local.localUser; } }

		public void LoadAchievements(Action<IAchievement[]> callback) { local.LoadAchievements(callback); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { local.ReportProgress(achievementID, progress, callback); }

		public void ReportScore(long score, string board, Action<bool> callback) { local.ReportScore(score, board, callback); }

		public void ShowAchievementsUI() { local.ShowAchievementsUI(); }

		public void ShowLeaderboardUI() {
			long best;
			string kept = defaultBoard != null && local.scores.TryGetValue(defaultBoard, out best) ? " best=" + best : "";
			Console.WriteLine("PlayGames: leaderboard UI " + (defaultBoard ?? "(all boards)") + kept);
		}
	}
}

namespace GooglePlayGames.BasicApi {
	// Placeholder: the scripts import this namespace but use none of its types.
	public enum DataSource { }
}
