using System;
using UnityEngine;

/// <summary>
/// A window that shows the web page of its type in the web view plug-in, over the game.
/// </summary>
public class WebViewWindowSceneController : AbstractWindowController {
	/// <summary>
	/// The page that the next window shows; set before it opens.
	/// </summary>
	public static WebViewType type;

	/// <summary>
	/// The home page: the GAME_HOME_PAGE_URL setting, by default the server stand-in on this
	/// machine.
	/// </summary>
	private static readonly string homePageUrl = Environment.GetEnvironmentVariable("GAME_HOME_PAGE_URL") ?? "http://127.0.0.1:8080/";
	private const string PRIVACY_POLICY_PAGE = "privacy/";

	private UniWebView webView;

	public override void Show() {
		gameObject.SetActive(true);
		webView = gameObject.AddComponent<UniWebView>();
		webView.url = GetUrl(type);
		webView.Load();
		webView.Show();
		BackKeyManager.Push(() => {
			OnClickCloseBtn();
		});
	}

	public override void Hide() {
		BackKeyManager.Pop();
		webView.Hide();
		windowManager.OnCompleteCloseWindowScene();
		windowManager = null;
	}

	public void OnClickCloseBtn() {
		if (windowManager != null) {
			windowManager.CloseWindowScene();
		}
	}

	/// <summary>
	/// The game server's pages are under its web folder; the monster dictionary is the player's
	/// collection.
	/// </summary>
	private static string GetUrl(WebViewType type) {
		var apiUrl = DataManager.Instance.api_url;
		var serverUrl = apiUrl.Substring(0, apiUrl.Length - AbstractRequest.API_VER.Length);
		switch (type) {
		case WebViewType.WEB_HELP:
			return serverUrl + AbstractRequest.WEB_DIR + AbstractRequest.URL_HELP;
		case WebViewType.WEB_CREDIT:
			return serverUrl + AbstractRequest.WEB_DIR + AbstractRequest.URL_CREDIT;
		case WebViewType.WEB_PRIVACY_POLICY:
			return homePageUrl + PRIVACY_POLICY_PAGE;
		case WebViewType.WEB_MONSDIC:
			return apiUrl + AbstractRequest.API_COLLECTION + "?auth_key=" + DataManager.Instance.auth_key;
		default:
			return serverUrl + AbstractRequest.WEB_DIR + AbstractRequest.URL_KIYAKU;
		}
	}
}
