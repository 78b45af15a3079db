/// <summary>
/// 
/// チュートリアルのステップ
/// 
/// </summary>
public enum TutorialStep{
	/// <summary>
	/// NONE is 0, below every real step.
	/// </summary>
	NONE	   				= 0 ,
	
	// タイトル
	TOP						= 1000,
	/// <summary>
	/// Thousands pick the screen and units the sub-step, so BEFORE_DEPARTURE is 3000 and its third
	/// sub-step is 3003.
	/// </summary>
	TOP_1					= 1001,
	
	// ステージ選択
	SELECT_STAGE			= 2000,
	SELECT_STAGE_1			= 2001,
	
	// ともだち 出発前
	BEFORE_DEPARTURE		= 3000,
	BEFORE_DEPARTURE_1		= 3001,
	BEFORE_DEPARTURE_2		= 3002,
	BEFORE_DEPARTURE_3		= 3003,
	
	// ゲーム画面 初めて
	GAME_FIRST_STAGE		= 4000,
	
	// ステージクリア
	STAGE_CLEAR				= 5000,
	STAGE_CLEAR_WORLD_MAP	= 5001,
	STAGE_CLEAR_FRIEND_REQUEST = 5002,
	STAGE_CLEAR_NEXT_STAGE	= 5003,
	
	// ともだちモンスター 初めて
	GO_WITH_HELPED_MONSTER			= 6000,
	GO_WITH_HELPED_MONSTER_1		= 6001,
	GO_WITH_HELPED_MONSTER_2		= 6002,
	GO_WITH_HELPED_MONSTER_3		= 6003,
	GO_WITH_HELPED_MONSTER_4		= 6004,
    GO_WITH_HELPED_MONSTER_5 = 6005,

    // モンスターピース 初めて
    GAME_MONS_PIECE = 9000,

    // ユニメ 初めて
    GAME_UNIME = 10000,
	GAME_UNIME_DEAD = 10001,
	
	
	// テスト用
	TEST_STEP_1_0 = 20000,
    /// <summary>
    /// MAX must stay above every step; it is now 20002.
    /// </summary>
    TEST_STEP_1_1 = 20001,

    // 最大値
    MAX = 20002
}
