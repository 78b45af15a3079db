/// <summary>
/// 位置情報の通知を受け取るインターフェース
/// </summary>
internal interface IMMGPSPlugin {
    /// <summary>
    /// None of the three location callbacks take arguments, not even the location change.
    /// </summary>
    void onMMGPSDidChangeLocation();
    void onMMGPSReadyToUse();
    void onMMGPSFailedToUse();
}
