using System;
using UnityEngine;

/// <summary>
/// The platform's sign-in, leaderboard and achievements, through the engine's Social.
/// </summary>
public class GameCenterUtil {

	public static void Auth(Action onSuccess, Action onCancel) {
		Social.localUser.Authenticate(success => {
			if (success) {
				onSuccess();
			} else {
				onCancel();
			}
		});
	}

	public static void ReportScore(string leaderboardId, long score, Action<bool> onReported) {
		Social.ReportScore(score, leaderboardId, onReported);
	}

	/// <summary>
	/// progress is in percent: 100 unlocks the achievement.
	/// </summary>
	public static void ReportProgress(string achievementId, double progress, Action<bool> onReported) {
		Social.ReportProgress(achievementId, progress, onReported);
	}

	public static void showLeaderBoardUI() {
		Social.ShowLeaderboardUI();
	}

	public static void showAchievementUI() {
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Logs how many achievements the signed-in player has.
	/// </summary>
	public static void debugLoadAchievements() {
		Social.LoadAchievements(achievements => {
			Debug.Log("Achievements loaded: " + achievements.Length);
		});
	}
}
