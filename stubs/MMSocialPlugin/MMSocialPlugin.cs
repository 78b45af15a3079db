// Stand-in for the device's share sheet plug-in: nothing is shared; the sheet answers as cancelled
// at once.
using UnityEngine;

public static class MMSocialPlugin
{
    public static void share(Texture2D image, string text)
    {
        Debug.Log("MMSocialPlugin.share: cancelled");
    }
}
