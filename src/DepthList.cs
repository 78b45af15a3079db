public static class DepthList 
{
	/// <summary>
	/// Smaller values are nearer the viewer, from 1 for front assets to 15 for the background
	/// pattern.
	/// </summary>
	public const int FRONT_ASSETS = 1;	// 手前アセット
	public const int CHARACTER = 2;		// キャラクター
	public const int BOSS = 3;			// 追い打ち妖怪
	/// <summary>
	/// ITEMS has the same depth as BOSS.
	/// </summary>
	public const int ITEMS = 3;			// カケラ、コインなど
	public const int JAKI = 4;			// 邪気
	public const int ROCK = 5;			// 岩
	public const int BG_FRONT = 6;		// 前景
	public const int BG_FLOOR = 7;		// 床
	public const int BG_LAYER6 = 8;		// レイヤ6
	public const int BG_LAYER5 = 9;		// レイヤ5
	public const int BG_LAYER4 = 10;	// レイヤ4
	public const int BG_LAYER3_b = 11;	// レイヤ3b
	public const int BG_LAYER3_a = 12;	// レイヤ3a
	public const int BG_LAYER2 = 13;	// レイヤ2
	public const int BG_LAYER1 = 14;	// レイヤ1
	public const int BG_PATTERN = 15;	// 背景色パターン
}
