/// <summary>
/// バナー広告の通知を受け取るインターフェース
/// </summary>
public interface IMMBannerPlugin {
    void onAdClosing();
    void onAdClosed();
    /// <summary>
    /// Of the six banner callbacks, only load failure receives an argument, a message string.
    /// </summary>
    void onAdFailedToLoad(string message);
    void onAdLeftApplication();
    void onAdLoaded();
    void onAdOpened();
}
