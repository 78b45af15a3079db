//
// StageStatus.cs
// 各ステージのステータスをまとめたもの
//

public class StageStatus
{
	/// <summary>エリアID</summary>
	public int area_id;
	/// <summary>ステージID</summary>
	public int stage_id;
	/// <summary>ステージ名</summary>
	public string stage_name;
	/// <summary>ハイスコア</summary>
	public int high_score;
	/// <summary>プレイ済みフラグ</summary>
	public bool is_played;
}
