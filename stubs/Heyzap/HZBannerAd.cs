// Stand-in for the Heyzap ads SDK's banner: ShowWithOptions answers "banner-loaded" through the display
// listener at once, and from then until Destroy the banner has dimensions (full screen width, 50 dp high,
// at the top or bottom edge it was shown at). Hide and Destroy are only recorded.
using System.Globalization;
using UnityEngine;

namespace Heyzap
{
	public class HZBannerShowOptions
	{
		public string Tag { get; set; }

		public string Position { get; set; }
	}

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static AdDisplayListener listener;
		private static bool loaded;

		static HZBannerAd()
		{
			Player.Restarted += () => loaded = false;
		}
		private static Rect dimensions;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			HeyzapAds.Print("HZBannerAd.SetDisplayListener(" + (displayListener == null ? "null" : "listener") + ")");
			listener = displayListener;
		}

		public static void ShowWithOptions(HZBannerShowOptions showOptions)
		{
			string tag = showOptions == null || showOptions.Tag == null ? string.Empty : showOptions.Tag;
			string position = showOptions == null ? null : showOptions.Position;
			HeyzapAds.Print("HZBannerAd.ShowWithOptions(Tag = " + HeyzapAds.Quote(tag) + ", Position = " + HeyzapAds.Quote(position) + ")");
			float height = 50f * Screen.dpi / 160f;
			dimensions = new Rect(0f, position == "top" ? 0f : Screen.height - height, Screen.width, height);
			loaded = true;
			HeyzapAds.Print("HZBannerAd listener <- (\"banner-loaded\", " + HeyzapAds.Quote(tag) + ")");
			if (listener != null)
			{
				listener("banner-loaded", tag);
			}
		}

		public static bool GetCurrentBannerDimensions(out Rect banner)
		{
			banner = loaded ? dimensions : new Rect();
			HeyzapAds.Print("HZBannerAd.GetCurrentBannerDimensions() = " + loaded
				+ (loaded ? string.Format(CultureInfo.InvariantCulture, " ({0}, {1}, {2}, {3})", banner.x, banner.y, banner.width, banner.height) : string.Empty));
			return loaded;
		}

		public static void Hide()
		{
			HeyzapAds.Print("HZBannerAd.Hide()");
		}

		public static void Destroy()
		{
			HeyzapAds.Print("HZBannerAd.Destroy()");
			loaded = false;
		}
	}
}
