/// <summary>
///		遷移先ポップアップ画面
/// </summary>
public enum DepatrurePopup : int {
    /// <summary>
    /// Values count up from 0 in declaration order, so POPUP_NONE is the default.
    /// </summary>
    POPUP_NONE,                 // なし
    POPUP_STAGE_CONFIRM,        // ステージ会話
    POPUP_LACKPOINT_USE,        // えさポイントがたりない（使うシーン用）
    POPUP_LACKPOINT_BUY,        // えさポイントがたりない（買うシーン用）
    POPUP_ITEM_SELECT,          // アイテム選択
    POPUP_ITEM_CONFIRM,         // アイテム確認
    POPUP_LACK_ITEM_BUY,        // アイテムがない
    POPUP_SELECT_FRIEND,        // ともだち選択
    POPUP_GAME_PAUSE,           // ポーズ
    POPUP_GAME_GIVEUP,          // リタイア確認
    POPUP_GAME_FINISH_CLEAR,    // ゲームクリア
    POPUP_GAME_FINISH_GAMEOVER, // ゲームオーバー
    POPUP_GET_LEADERMONS,       // リーダーズモンスター一覧
    POPUP_RELOAD_CONFIRM,       // リロード確認
    POPUP_RELOAD_IDONTHAVE,     // たべものがない
    POPUP_RELOAD_COMPLETED,     // リロードかんりょう
    /// <summary>
    /// Inserting a member above this line renumbers every member after it.
    /// </summary>
    POPUP_SHOW_RESCUE_MONSTER   // 助けて完了
}
