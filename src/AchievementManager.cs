using UnityEngine;

/// <summary>
/// Unlocks the achievements that the player has earned: one for each number of cleared stages in
/// kStageCounts, paired by index with EnvironmentConstant.kAchievementIdTable.
/// </summary>
public class AchievementManager {
	private static readonly int[] kStageCounts = { 1, 10, 20, 30, 40 };

	/// <summary>
	/// Reports every earned achievement while the player is signed in; the platform keeps them, so
	/// reporting one again changes nothing.
	/// </summary>
	public static void RequestAchievement() {
		var userData = DataManager.Instance.myUserData;
		if (!Social.localUser.authenticated || userData == null) {
			return;
		}
		for (var i = 0; i < kStageCounts.Length; i++) {
			if (userData.stage_count >= kStageCounts[i]) {
				GameCenterUtil.ReportProgress(EnvironmentConstant.kAchievementIdTable[i], 100.0, null);
			}
		}
	}
}
