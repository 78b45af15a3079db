// Stand-in for the UniWebView plug-in: a native web view over the game. Nothing is drawn: the page
// at url is loaded over real HTTP and its text (tags dropped) kept, so that the host's `screen`
// shows what the view would. UniWebViewOrientation, which the plug-in's files declare, is beside.
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;

    /// <summary>The loaded page's text, or the error; null while loading.</summary>
    public string text { get; private set; }

    /// <summary>Whether the view is on the screen.</summary>
    public bool isShown { get; private set; }

    public void Load()
    {
        text = null;
        StartCoroutine(Fetch(url));
    }

    IEnumerator Fetch(string address)
    {
        WWW www = new WWW(address);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            text = "error: " + www.error;
            yield break;
        }
        string page = Regex.Replace(www.text, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        page = Regex.Replace(page, "<[^>]*>", " ");
        text = Regex.Replace(System.Net.WebUtility.HtmlDecode(page), "\\s+", " ").Trim();
    }

    public void Show() { isShown = true; }

    public void Hide() { isShown = false; }
}
