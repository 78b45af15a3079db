/// <summary>
/// Adds up best_score over every user mission in DataManager.Instance and reports that total to the
/// leaderboard, with an empty completion callback.
/// </summary>
public class LeaderBoardManager {

    public static void SendLeaderBoard(int stageId) {
		var id = EnvironmentConstant.kLeaderBoard;

		var dataManager = DataManager.Instance;
		var score = 0;

		for (int i = 0; i < dataManager.userMissions.Count; i++) {
			var userMission = dataManager.userMissions [i];
			score += userMission.best_score;
		}

		GameCenterUtil.ReportScore(id, score, value => {
		});
	}
}
