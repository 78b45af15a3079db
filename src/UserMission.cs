/// <summary>
/// Data record for the player's record on one stage.
/// </summary>
public class UserMission {
	public int stage_id;
	public int result;
	public int best_score;
	public int play;
	public int piece_flg;
	public int best_rank;
}
