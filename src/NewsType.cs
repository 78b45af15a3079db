/// <summary>
/// ニュースの種類 (サーバーから返ってくる内容に合わせてます)
/// </summary>
public enum NewsType : int{
	/// <summary>
	/// No member is 0, so a default NewsType matches no server type.
	/// </summary>
	LOGIN_BONUS = 1,		// ログインボーナス (ログインボーナスタイトルバナーは出さない)
	MESSAGE   = 2,		// メッセージ (タイトルバナー)
	FRIEND_REQUEST  = 3,		// 友達申請 (タイトルバナー)
	NOTICE  = 4,		// お知らせ (タイトルバナー)
	FRIEND_LEVEL_UP  = 5,		// 友達のレベルアップ (ログインボーナスと同じように、タイトルバナーは出さない)
	CONSEQUTIVE_LOGIN_BONUS   = 6,		// 連続ログインボーナス (ログインボーナスと同じように、タイトルバナーは出さない)
	SATOGO_GET = 7,		// さとごを設定したらGETだよ。

    MAINTENANCE = 8, // メンテナンス

    CANDY_SENT = 9, // アメを送った(アメ一覧から一番上のアメのメッセージを受け取る)

}
