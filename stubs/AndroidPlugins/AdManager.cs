// Stand-in for the video-ad plug-in's Java class com.telnorel.mmadlib.MMAdManager: an ad service
// with no ad to show. Set-up does nothing; show answers the callback object with
// onMMAdFailed(reason) by UnitySendMessage, as the plug-in does when no ad plays. The device is a
// phone, not a tablet.
namespace AndroidPlugins
{
    internal static class AdManager
    {
        internal const string JavaClass = "com.telnorel.mmadlib.MMAdManager";

        public static bool isTablet() { return false; }

        public static void initWithMopubKeyAndTapJoyKey(string mopubUnitID, string tapjoySDKKey) { }

        public static void mopubInit(string mopubUnitID) { }

        public static void tapjoyInit(string tapjoySDKKey) { }

        public static void show(string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMAdFailed", "no ad to show");
        }
    }
}
