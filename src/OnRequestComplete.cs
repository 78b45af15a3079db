/// <summary>
/// Requestの完了を処理するデリゲート
/// </summary>
public delegate void OnRequestComplete( AbstractRequest.Response response );
