/// <summary>
/// 
/// GameSceneのstatus管理列挙体
/// 
/// </summary>
public enum GameSceneStatus{
	
	/// <summary>
	/// プレイ中
	/// </summary>
	STATUS_PLAY,
	
	/// <summary>
	/// ポーズ中
	/// </summary>
	STATUS_PAUSE,
	
	/// <summary>
	/// ゲームクリア
	/// </summary>
	STATUS_GAME_CLEAR,
	
	/// <summary>
	/// ゲームオーバー
	/// </summary>
	STATUS_GAME_OVER
		
}
