// Stand-in for the image-picker plug-in's Java class com.telnorel.mmimagepicker.MMImagePicker: no
// gallery, so the picker picks nothing and answers the callback object with onMMImageCanceled("")
// by UnitySendMessage, as a cancelled pick does.
namespace AndroidPlugins
{
    internal static class ImagePicker
    {
        internal const string JavaClass = "com.telnorel.mmimagepicker.MMImagePicker";

        public static void showImagePicker(string callbackObjectName, int imageType, int maxWidth)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMImageCanceled", "");
        }
    }
}
