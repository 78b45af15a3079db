// Stand-in for the GPS plug-in's Java class com.telnorel.mmgpslib.MMGPSPlugin: a device whose
// location service gives no location. Starting it answers the failed-to-use listener object (if
// one is set) with onMMGPSFailedToUse by UnitySendMessage; it never runs.
using System.Linq;

namespace AndroidPlugins
{
    internal static class GPSPlugin
    {
        internal const string JavaClass = "com.telnorel.mmgpslib.MMGPSPlugin";

        static string failedToUseListener;

        public static void _setGPSStatusListener(string readyToUseListener, string failedToUseListener, string didChangeListener)
        {
            GPSPlugin.failedToUseListener = failedToUseListener;
        }

        public static void _startGPSWithDistanceFilter(double meter)
        {
            if (!string.IsNullOrEmpty(failedToUseListener))
                UnityPlayer.UnitySendMessage(failedToUseListener, "onMMGPSFailedToUse", "");
        }

        public static void _stopGPS() { }

        public static bool _isRunning() { return false; }

        /// <summary>What the plug-in answers when it has no location is not to be seen from the
        /// code, so this is the type's default (null).</summary>
        public static string _currentLocation() { return null; }

        public static string _getMethodNames()
        {
            return string.Join("\n", typeof(GPSPlugin).GetMethods().Where(m => m.IsStatic && m.DeclaringType == typeof(GPSPlugin)).Select(m => m.Name));
        }
    }
}
