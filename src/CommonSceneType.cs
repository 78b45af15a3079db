/// <summary>
/// 共通シーンの種類
/// </summary>
public enum CommonSceneType : int{
	/// <summary>
	/// Values follow declaration order: ERROR_WINDOW is 0 and LOADING_INDICATOR is 1.
	/// </summary>
	ERROR_WINDOW,
	LOADING_INDICATOR
}
