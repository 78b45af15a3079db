/// <summary>
///		遷移先シーン
/// </summary>
public enum DepatrureScene : int {
    /// <summary>
    /// SCENE_STAGE_SELECT is 0, so it is the default scene value.
    /// </summary>
    SCENE_STAGE_SELECT,     // ワールドマップ
    SCENE_RESCUE_MONS,      // 助けたモンスター
    SCENE_STAGE_INFO,       // ステージ情報
    SCENE_STAGE_PREVIEW,    // モンスターとおでかけ
    SCENE_GAME,             // インゲーム
    SCENE_GAME_CLEAR,       // ゲームクリア
    SCENE_TOP               // トップ
}
