// Stand-in for Prime31 Play Game Services (Google Play Games sign-in, leaderboards, achievements): never signed in, so
// authenticate, submitScore, loadScoresForLeaderboard and unlockAchievement report failure and the show calls only log.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	AllTime
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;
}

public class GPGScore
{
	public string playerId;
	public long value;
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;

	internal static void authenticationFailed(string error) {
		if (authenticationFailedEvent != null) {
			authenticationFailedEvent(error);
		}
	}

	internal static void submitScoreFailed(string leaderboardId, string error) {
		if (submitScoreFailedEvent != null) {
			submitScoreFailedEvent(leaderboardId, error);
		}
	}

	internal static void loadScoresFailed(string leaderboardId, string error) {
		if (loadScoresFailedEvent != null) {
			loadScoresFailedEvent(leaderboardId, error);
		}
	}

	internal static void unlockAchievementFailed(string achievementId, string error) {
		if (unlockAchievementFailedEvent != null) {
			unlockAchievementFailedEvent(achievementId, error);
		}
	}
}

public static class PlayGameServices
{
	/// <summary>
	/// Always false, even after authenticate; the Prime31 plugin reports whether a player really is
	/// signed in.
	/// </summary>
	public static bool isSignedIn() {
		return false;
	}

	/// <summary>
	/// Null: there is no signed-in player.
	/// </summary>
	public static GPGPlayerInfo getLocalPlayerInfo() {
		return null;
	}

	public static void signOut() {
	}

	public static void authenticate() {
		// The failure event is raised before authenticate returns, on the caller's thread, and the
		// same holds for the other failure calls; the Prime31 plugin raises its events later, from
		// the native side.
		GPGManager.authenticationFailed("unavailable");
	}

	public static void submitScore(string leaderboardId, long score) {
		GPGManager.submitScoreFailed(leaderboardId, "not signed in");
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
		GPGManager.loadScoresFailed(leaderboardId, "not signed in");
	}

	public static void unlockAchievement(string achievementId) {
		GPGManager.unlockAchievementFailed(achievementId, "not signed in");
	}

	public static void showAchievements() {
		Debug.Log("PlayGameServices: achievements (not signed in)");
	}

	public static void showLeaderboards() {
		Debug.Log("PlayGameServices: leaderboards (not signed in)");
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) {
		Debug.Log("PlayGameServices: leaderboard " + leaderboardId + " (not signed in)");
	}
}
