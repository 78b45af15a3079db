// Stand-in for the banner plug-in's Java class com.telnorel.mmbannermanager.MMBannerManager: an ad
// service with no ad to show. Nothing is drawn; a banner or interstitial answers the callback
// object with onAdFailedToLoad(message) by UnitySendMessage. The actual size of a banner is the
// size asked, as "width,height".
namespace AndroidPlugins
{
    internal static class BannerManager
    {
        internal const string JavaClass = "com.telnorel.mmbannermanager.MMBannerManager";

        const string NoFill = "no ad to show";

        public static void showAdViewWithUnitId(int adWidth, int adHeight, string publisherId, int xposition, int yposition, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onAdFailedToLoad", NoFill);
        }

        public static void showInterstitialWithUnitId(string publisherId, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onAdFailedToLoad", NoFill);
        }

        public static string getActualBannerSize(int width, int height)
        {
            return width + "," + height;
        }

        /// <summary>The name as MMBannerPlugin.setTestMode calls it.</summary>
        public static void setTesteMode(bool mode) { }

        public static void removeAdView() { }
    }
}
