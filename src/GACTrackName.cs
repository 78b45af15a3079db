/*
 * Holds string names for screens and buttons: each SCENE_ field names a screen and each BTN_ field
 * names a button, and every value is its own field name in lower case. The fields are static but
 * neither const nor readonly, so any code can assign a new value at run time, and every later
 * reader sees that value.
 */
using System;

public class GACTrackName {

	/// <summary>
	/// The constructor does nothing; every member is static, so an instance carries no data of its
	/// own.
	/// </summary>
	public GACTrackName() {
	}

	/// <summary>
	/// Screen names share the scene_ prefix and button names share btn_, which keeps the two kinds
	/// apart in one flat set of values. No value in the class repeats another, and a new entry
	/// should keep both rules.
	/// </summary>
	public static String SCENE_OP_ANIMATION               = "scene_op_animation";
	public static String SCENE_REGISTRATION               = "scene_registration";
	public static String SCENE_TOP_MENU                   = "scene_top_menu";
	public static String SCENE_NEWS                       = "scene_news";
	public static String SCENE_SELECT_STAGE               = "scene_select_stage";
	public static String SCENE_STAGE_INFO                 = "scene_stage_info";
	public static String SCENE_STAGE_PREVIEW              = "scene_stage_preview";
    public static String SCENE_SELECT_FRIEND              = "scene_select_friend";
	public static String SCENE_SELECT_ITEM                = "scene_select_item";
	public static String SCENE_GAME_CLEAR                 = "scene_game_clear";
	public static String SCENE_GAME_OVER                  = "scene_game_over";
    /// <summary>
    /// The value keeps the field's spelling exactly, so the lower-case rule still holds and a
    /// search for either one finds the other.
    /// </summary>
    public static String SCENE_FRIEND_RESQUE              = "scene_friend_resque";
	public static String SCENE_FRIEND_LIST                = "scene_friend_list";
	public static String SCENE_FRIEND_APPLICATION         = "scene_friend_application";
	public static String SCENE_FRIEND_REQUEST             = "scene_friend_request";
	public static String SCENE_FRIEND_HELP                = "scene_friend_help";
    public static String SCENE_SETTING                    = "scene_setting";
	public static String SCENE_WEBVIEW_AGREE              = "scene_webview_agree";
	public static String SCENE_WEBVIEW_HELP               = "scene_webview_help";
	public static String SCENE_WEBVIEW_CREDIT             = "scene_webview_credit";

	// ---------- ボタン ---------- //

	public static String BTN_OPENING_SKIP                 = "btn_opening_skip";
	/// <summary>
	/// The button blocks are separated only by blank lines. The grouping has no effect in code, so
	/// a new button can go in any block as long as its value stays unique.
	/// </summary>
	public static String BTN_GAME_PAUSE                   = "btn_game_pause";
	public static String BTN_GAME_GIVEUP                  = "btn_game_giveup";
    public static String BTN_REQUEST_FRIEND               = "btn_request_friend";
    public static String BTN_SHARE                        = "btn_share";

    public static String BTN_NEXT_STAGE                   = "btn_next_stage";
    public static String BTN_STAGE_RETRY                  = "btn_stage_retry";
    public static String BTN_MIRACLE_CLEAR                = "btn_miracle_clear";
    public static String BTN_RELOAD_MONSTER               = "btn_reload_monster";
    public static String BTN_RELOAD_BY_ITEM               = "btn_reload_by_item";
    public static String BTN_RELOAD_BY_MOVIE              = "btn_reload_by_movie";

    public static String BTN_LINK_WEB                     = "btn_link_web";
	public static String BTN_REMOVE_FRIEND                = "btn_remove_friend";
	public static String BTN_SEND_SWEETS                  = "btn_send_sweets";
	public static String BTN_MESSAGE                      = "btn_message";
	public static String BTN_BAN                          = "btn_ban";
	
	public static String BTN_TO_SHOP                      = "btn_to_shop";
	/// <summary>
	/// STAMINA1 and STAMINA5 differ only in the trailing digit, which the value keeps as it stands.
	/// </summary>
	public static String BTN_USE_STAMINA1                 = "btn_use_stamina1";
	public static String BTN_USE_STAMINA5                 = "btn_use_stamina5";
	public static String BTN_USE_ITEM_PROTEST             = "btn_use_item_protest";
	public static String BTN_USE_ITEM_MAGNET              = "btn_use_item_magnet";
	public static String BTN_USE_ITEM_SPEED               = "btn_use_item_speed";
	public static String BTN_USE_ITEM_DOUBLE              = "btn_use_item_double";

    /// <summary>
    /// This entry stands alone in its block but follows the same btn_ and lower-case rule as the
    /// rest.
    /// </summary>
    public static String BTN_BUY_MIRACLE                  = "btn_buy_miracle";

}
