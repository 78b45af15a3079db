/// <summary>
/// 
/// CSVから生成したprefabを種類分けする
/// 
/// </summary>
public enum PrefType : int{
	
	// NONE
	TYPE_NONE,
	
	// コイン
	TYPE_COIN,
	
	// 岩
	TYPE_ROCK,
	
	// 大・岩
	TYPE_ROCK2x,
	
	// 邪気＝デモニックエナジー=鬼のエネルギー
	TYPE_JAKI,
	
	// 夢玉
	TYPE_UNIME,
	
	// カケラ
	TYPE_KAKERA,
	
	// エネルギー玉
	TYPE_ENERGYBALL,
	
	// ２ｘ２ブロック
	BLOCK_BK,
	BLOCK_HALF_BK,
	BLOCK_WH,
	BLOCK_HALF_WH,
	
	// おにかげのあな
	HOLE1,
	HOLE2,

    // 段差
    STEP_DOWN_BK,  // 下段差
    /// <summary>
    /// Step members alternate BK then WH, so each WH value is its BK value plus one.
    /// </summary>
    STEP_DOWN_WH,

    STEP_UP_BK,  // 上段差
    STEP_UP_WH,

    STEP_HALF_DOWN_BK,  // 小段差（下）
    STEP_HALF_DOWN_WH,

    STEP_HALF_UP_BK,  // 小段差（上）
    STEP_HALF_UP_WH,
}
