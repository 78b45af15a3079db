/// <summary>
/// 広告表示結果の通知を受け取るインターフェース
/// </summary>
internal interface IMMAdManager {
    void onMMAdSucceed();
    /// <summary>
    /// Of the three ad callbacks, only the failure callback carries data: a reason string.
    /// </summary>
    void onMMAdFailed(string reason);
    void onMMAdDidAppear();
}
