/// <summary>
/// シーンのシャットダウンを処理するデリゲート
/// </summary>
public delegate void OnHideTransitionComplete();
