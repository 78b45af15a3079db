/// <summary>
/// Configuration strings for platform services: achievement IDs indexed by position, a leaderboard
/// ID, an Android store link, ad unit IDs and a base64-encoded public key.
/// </summary>
public static class EnvironmentConstant
{
    /// <summary>
    /// Only the array reference is readonly; its elements can still be overwritten at runtime.
    /// </summary>
    public static readonly string[] kAchievementIdTable = new[]
    {
        "YOUR_ACHIEVEMENT_ID_1",
        "YOUR_ACHIEVEMENT_ID_2",
        "YOUR_ACHIEVEMENT_ID_3",
        "YOUR_ACHIEVEMENT_ID_4",
        "YOUR_ACHIEVEMENT_ID_5",
    };

	public static readonly string kLeaderBoard = "YOUR_LEADERBOARD_ID";
	public static readonly string kStoreUrl = "market://details?id=com.example.game";

	/// <summary>
	/// Unlike the other members, these two are not readonly, so any code may reassign them.
	/// </summary>
	public static string kMopubAdUnit_UNA_Phone = "YOUR_MOPUB_PHONE_AD_UNIT_ID";
	public static string kMopubAdUnit_UNA_Tablet = "YOUR_MOPUB_TABLET_AD_UNIT_ID";

    public static readonly string BANNER_GAME_CLEAR_PUBLISHER_ID = "YOUR_BANNER_GAME_CLEAR_AD_UNIT_ID";
    public static readonly string BANNER_QUIT_PUBLISHER_ID = "YOUR_BANNER_QUIT_AD_UNIT_ID";
    public static readonly string INTERSTITIAL_PUBLISHER_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public static readonly string BASE64_ENCODED_PUBLIC_KEY = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
}
