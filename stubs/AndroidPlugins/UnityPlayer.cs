// Stand-in for Unity's Android player class com.unity3d.player.UnityPlayer: its current activity
// (which runs runOnUiThread's runnable at once, this being the only thread) and UnitySendMessage,
// by which the plug-ins call back into the game: GameObject.Find(name).SendMessage(method, message).
using UnityEngine;

namespace AndroidPlugins
{
    internal static class UnityPlayer
    {
        internal const string JavaClass = "com.unity3d.player.UnityPlayer";
        internal const string ActivityClass = "android.app.Activity";
        internal const string ContextClass = "android.content.Context";

        internal sealed class Activity
        {
            public Context getApplicationContext() { return Context.Application; }

            public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
        }

        internal sealed class Context
        {
            internal static readonly Context Application = new Context();
        }

        public static readonly Activity currentActivity = new Activity();

        /// <summary>Sends the message to the active object of that name, as UnitySendMessage does.</summary>
        internal static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = string.IsNullOrEmpty(objectName) ? null : GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogWarning("UnitySendMessage: no object " + objectName + " for " + methodName);
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
