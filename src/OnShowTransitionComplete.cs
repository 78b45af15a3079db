/// <summary>
/// シーンのスタートアップを処理するデリゲート
/// </summary>
public delegate void OnShowTransitionComplete( bool success);
