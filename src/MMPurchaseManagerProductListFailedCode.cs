/// <summary>
/// 価格一覧取得の失敗コード
/// </summary>
internal enum MMPurchaseManagerProductListFailedCode {
    /// <summary>
    /// Zero is Unknown, so a default value never claims a specific cause.
    /// </summary>
    Unknown = 0,
    RequestFailed = 1,
    ItemsNotFound = 2,
}
