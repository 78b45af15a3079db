/// <summary>
/// 購入の失敗コード
/// </summary>
internal enum MMPurchaseManagerPurchaseFailedCode {
    /// <summary>
    /// Explicit values run 0 to 2, with 0 as the catch-all Unknown.
    /// </summary>
    Unknown = 0,
    ItemNotFound = 1,
    TransactionFailed = 2,
}
