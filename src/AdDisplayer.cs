/*
 * Wraps a native plugin for banner and interstitial ads in a MonoBehaviour. Create puts the
 * component on a new GameObject with a random name. The show calls work out an on-screen position
 * and pass it to MMBannerPlugin together with that object's name. The lowercase on* methods pass
 * ad events on to the matching delegate properties, which callers assign; any that are still null
 * are skipped.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdDisplayer : MonoBehaviour , IMMBannerPlugin {

		public delegate void OnAdClosingDelegate();
		public delegate void OnAdClosedDelegate();
		public delegate void OnAdFailedToLoadDelegate(string message);
		public delegate void OnAdLeftApplicationDelegate();
		public delegate void OnAdLoadedDelegate();
		public delegate void OnAdOpenedDelegate();
		public OnAdClosingDelegate OnAdClosing { get; set; }
		public OnAdClosedDelegate OnAdClosed { get; set; }
		public OnAdFailedToLoadDelegate OnAdFailedToLoad { get; set; }
		public OnAdLeftApplicationDelegate OnAdLeftApplication { get; set; }
		public OnAdLoadedDelegate OnAdLoaded { get; set; }
		public OnAdOpenedDelegate OnAdOpened { get; set; }

		public static AdDisplayer Create()
		{
				GameObject go = new GameObject();
				// Random.Range with int arguments excludes the upper bound, so the suffix runs
				// from 0 to 16777215 and separate instances will usually get different names.
				go.name = "AdDisplayer" + Random.Range(0, 16777216);
				AdDisplayer plugin = go.AddComponent<AdDisplayer>();
				return plugin;
		}

		private void Start()
		{
		}

		public void ShowBanner(string publisherId, Vector2 screenPos, Vector2 anchor)
		{
				ShowBannerAd(publisherId, AdSize.Banner, screenPos, anchor);
		}

		public void ShowMBanner(string publisherId, Vector2 screenPos, Vector2 anchor)
		{
				ShowBannerAd(publisherId, AdSize.MediumRectangle, screenPos, anchor);
		}

		private void ShowBannerAd(string publisherId, AdSize adSize, Vector2 screenPos, Vector2 anchor)
		{
				Rect pos = CalcBannerPos(adSize, screenPos, anchor);
				// Only the rectangle's top-left corner reaches the plugin, truncated to ints; the
				// width and height come from the plugin's own size.
				MMBannerPlugin.showAdViewWithUnitId(adSize, publisherId, (int)pos.xMin, (int)pos.yMin, gameObject.name);
		}

		public void RemoveBanner()
		{
				MMBannerPlugin.removeAdView();
		}

		/// <summary>
		/// The anchor is a fraction of the actual ad size. For example, screenPos.x 1000, anchor
		/// 0.5 and width 320 on a 1080-wide screen give x 840; 840 + 320 is 80 past the edge, so x
		/// becomes 760. The left and top clamps run first, so an ad larger than the screen ends at
		/// a negative coordinate.
		/// </summary>
		private static Rect CalcBannerPos(AdSize size, Vector2 screenPos, Vector2 anchor)
		{
				AdSize asize = MMBannerPlugin.getActualSize(size);
				float x = screenPos.x - anchor.x * asize.Width;
				float y = screenPos.y - anchor.y * asize.Height;
				if (x < 0) x = 0;
				if (y < 0) y = 0;
				if (x + asize.Width > Screen.width) x -= (x + asize.Width - Screen.width);
				if (y + asize.Height > Screen.height) y -= (y + asize.Height - Screen.height);

				return new Rect(x, y, asize.Width, asize.Height);
		}

		public void ShowInterstitial()
		{
				// Interstitials use the fixed unit id from EnvironmentConstant rather than an
				// argument.
				MMBannerPlugin.showInterstitialWithUnitId(EnvironmentConstant.INTERSTITIAL_PUBLISHER_ID, gameObject.name);
		}

		#region 広告表示のイベントが起きた時に実行されるメソッド
		public void onAdClosing()
		{
				if (OnAdClosing != null)
				{
						OnAdClosing();
				}
		}

		public void onAdClosed()
		{
				if (OnAdClosed != null)
				{
						OnAdClosed();
				}
		}

		public void onAdFailedToLoad(string message)
		{
				Debug.LogWarning("onAdFailedToLoad:" + message);
				if (OnAdFailedToLoad != null)
				{
						OnAdFailedToLoad(message);
				}
		}

		public void onAdLeftApplication()
		{
				if (OnAdLeftApplication != null)
				{
						OnAdLeftApplication();
				}
		}

		public void onAdLoaded()
		{
				if (OnAdLoaded != null)
				{
						OnAdLoaded();
				}
		}

		public void onAdOpened()
		{
				if (OnAdOpened != null)
				{
						OnAdOpened();
				}
		}
		#endregion
}
