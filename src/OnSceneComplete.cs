/// <summary>
/// シーンの読み込み完了を処理するデリゲート
/// </summary>
public delegate void OnSceneComplete();
