/// <summary>
/// 課金処理の通知を受け取るインターフェース
/// </summary>
internal interface IMMPurchaseManager {
    /// <summary>
    /// Purchase callbacks each pass one string that, by parameter name, joins a product id with a
    /// receipt or status code.
    /// </summary>
    void onMMPurchaseSucceed(string productIDAndReceipt);
    void onMMPurchaseFailed(string productIDAndstatusCode);
    void onMMPriceListSucceed(string itemKeyValue);
    void onMMPriceListFailed(string statusCode);
}
