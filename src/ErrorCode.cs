/// <summary>
/// エラーコード
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// Zero is UNKNOWN, so an unset ErrorCode never reads as OK.
    /// </summary>
    UNKNOWN = 0, //エラー状態未設定

    OK = 1, //正常終了
    NG = 2, //エラー（各パッケージ固有の設定）

    AUTH_ERROR = 9, //認証エラー

    ERROR_NO_JEWEL = 10,   //カケラが不足している
    ERROR_NO_USER = 11,   //ユーザーがいない
    ERROR_NO_MONSTER = 12,   //モンスターが存在しない
    ERROR_NO_ITEM = 13,   //アイテムが存在しない
    ERROR_NO_LIFE = 15,   //モンスターが瀕死状態
    ERROR_OVER_LIMIT = 16,   //モンスター数が上限を超えている
    ERROR_MYSELF = 17,   //自分に対する操作

    OTHER_ERROR = 99, //その他のエラー

    NETWORK_ERROR = 9999 //ネットワークエラー
}
