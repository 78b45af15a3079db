// Stand-in for the Facebook SDK: a sign-in service that cannot be had here. Nobody is logged in,
// a log-in answers as cancelled, Graph API calls fail as for a user who is not logged in, and an
// app request answers as cancelled. Callbacks come at once.
using System.Collections.Generic;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isGameShown);

    public enum HttpMethod { GET, POST, DELETE }

    /// <summary>An answer of the SDK: Error, or the JSON Text.</summary>
    public class FBResult
    {
        public string Error { get; private set; }
        public string Text { get; private set; }

        public FBResult(string text, string error = null)
        {
            Text = text;
            Error = error;
        }
    }

    public static class FB
    {
        const string Cancelled = "{\"cancelled\":true}";

        public static bool IsLoggedIn { get { return false; } }

        public static string UserId { get { return ""; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            onInitComplete();
        }

        public static void Login(string scope, FacebookDelegate callback)
        {
            callback(new FBResult(Cancelled));
        }

        public static void Logout() { }

        public static void API(string query, HttpMethod method, FacebookDelegate callback)
        {
            callback(new FBResult("", "not logged in"));
        }

        public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate callback)
        {
            callback(new FBResult(Cancelled));
        }
    }
}
