using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Achievement and leaderboard ids. Each achievement is also a PlayerPrefs key counting how often
/// it was earned; Google Play hears of it only while the player is signed in.
/// </summary>
public static class ClassAchievements {
	public static string USE_FIRE = "USE_FIRE";
	public static string USE_FIREBALL = "USE_FIREBALL";
	public static string USE_FLOOD = "USE_FLOOD";
	public static string USE_WIND = "USE_WIND";
	public static string USE_TECTONIC_H = "USE_TECTONIC_H";
	public static string USE_LANDSLIDE = "USE_LANDSLIDE";
	public static string USE_GRAD = "USE_GRAD";
	public static string USE_SWARM = "USE_SWARM";
	public static string USE_EPIDEMIC = "USE_EPIDEMIC";
	public static string USE_WARDROBE = "USE_WARDROBE";
	public static string BIT_10_LEVELS = "BIT_10_LEVELS";
	public static string BIT_50_LEVELS = "BIT_50_LEVELS";
	public static string BIT_100_LEVELS = "BIT_100_LEVELS";

	public static string HIGHSCORES_TIMER = "HIGHSCORES_TIMER";
	public static string HIGHSCORES_EGG = "HIGHSCORES_EGG";

	public static void MakeAchiByName(string name) {
		PlayerPrefs.SetInt(name, PlayerPrefs.GetInt(name) + 1);
		if (Social.localUser.authenticated) {
			Social.ReportProgress(name, 100.0, onReport);
		}
	}

	/// <summary>
	/// The local record of a Play Games achievement, or null for an id this game does not have.
	/// </summary>
	public static ClassAchi GetLocalAchiByID(string id, Text debug) {
		string[] ids = { USE_FIRE, USE_FIREBALL, USE_FLOOD, USE_WIND, USE_TECTONIC_H, USE_LANDSLIDE, USE_GRAD,
			USE_SWARM, USE_EPIDEMIC, USE_WARDROBE, BIT_10_LEVELS, BIT_50_LEVELS, BIT_100_LEVELS };
		ClassAchi achi = null;
		foreach (string localId in ids) {
			if (localId == id) {
				achi = new ClassAchi(id, PlayerPrefs.GetInt(id));
			}
		}
		if (debug != null && ClassFlags.IsShowDebug) {
			debug.text += "\nachi " + id + (achi == null ? " unknown" : " count " + achi.count);
		}
		return achi;
	}

	/// <summary>
	/// Sends the broken-egg total to its leaderboard when eggs broke since the last report.
	/// </summary>
	public static void UpdateAchievementsForBrokenEggsAndLeaderboards() {
		if (!Social.localUser.authenticated || Egg.CountBrokenForAchi == 0) {
			return;
		}
		Social.ReportScore(Egg.GetCountBroken(), HIGHSCORES_EGG, onReport);
		Egg.CountBrokenForAchi = 0;
	}

	static void onReport(bool result) {
		Debug.Log("ClassAchievements onReport: " + result);
	}
}
