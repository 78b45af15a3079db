// Stand-in for the native-UI plug-in's Java class com.telnorel.mmokuilib.MMOKUIPlugin: no screen,
// so every picker answers as cancelled, by UnitySendMessage to the callback object:
// onMMDrumPickerCanceled(defaultIndex) and onMMDateCanceled(defaultDate). The dialog's callback
// method is not to be seen from the code, so the dialog answers nothing.
namespace AndroidPlugins
{
    internal static class OKUIPlugin
    {
        internal const string JavaClass = "com.telnorel.mmokuilib.MMOKUIPlugin";

        public static void showDialog(string title, string message, string yesText, string noText, string callbackObjectName) { }

        public static void showDatePicker(string doneTitle, string cancelTitle, int minYear, int maxYear, string defaultDate, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMDateCanceled", defaultDate);
        }

        public static void showDrumPicker(string doneTitle, string cancelTitle, string[] items, int defaultIndex, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMDrumPickerCanceled", defaultIndex.ToString());
        }
    }
}
