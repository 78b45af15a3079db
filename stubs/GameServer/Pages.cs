// Stand-in for the game's server: the web pages that the game's web view opens. The terms, help and
// credits are under web/, the privacy policy is the home page's, and the monster dictionary is the
// player's collection (a GET of api_collection with the auth key) as a page.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace GameServer
{
    public partial class Api
    {
        static readonly Dictionary<string, string[]> StaticPages = new Dictionary<string, string[]> {
            { "web/kiyaku.php", new[] { "Terms of Use", "By playing this game you agree to these terms. Be kind to other players." } },
            { "web/help.php", new[] { "Help", "Tap the game button to choose a stage. Rescue monsters with your friends' help." } },
            { "web/credit.php", new[] { "Credits", "Made by the game's team, with thanks to every player." } },
            { "privacy/", new[] { "Privacy Policy", "We keep your nickname, profile and play data only to run the game." } },
        };

        /// <summary>The page at the path (without the leading "/"), or null when there is none.</summary>
        public string Page(string path, Dictionary<string, string> query)
        {
            string[] page;
            if (StaticPages.TryGetValue(path, out page)) return Html(page[0], "<p>" + WebUtility.HtmlEncode(page[1]) + "</p>");
            if (path.Trim('/') != API_VER + "api_collection") return null;
            string key;
            var me = s.ByAuthKey(query.TryGetValue("auth_key", out key) ? key : null);
            if (me == null) return null;
            me.NewCollection = false;
            var items = new StringBuilder();
            foreach (var p in me.Book) items.Append("<li>Monster " + p.Key + " x" + p.Value + "</li>");
            return Html("Monster Dictionary", "<p>" + me.Book.Count + " monsters</p><ul>" + items + "</ul>");
        }

        static string Html(string title, string body)
        {
            return "<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><h1>" + WebUtility.HtmlEncode(title) + "</h1>" + body + "</body></html>";
        }
    }
}
