/// <summary>
///		開くWEBのタイプ
/// </summary>
public enum WebViewType {

    /// <summary>
    /// Values are explicit from 0 to 4, so reordering members keeps each number.
    /// </summary>
    WEB_AGREEMENT = 0, // 利用規約
    WEB_HELP = 1, // ヘルプ
    WEB_CREDIT = 2, // クレジット　
    WEB_PRIVACY_POLICY = 3, // プライバシーポリシー
    WEB_MONSDIC = 4,               // モンスタ図鑑

}
