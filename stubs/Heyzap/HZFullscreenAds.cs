// Stand-in for the Heyzap ads SDK's fullscreen ad types: HZInterstitialAd, HZVideoAd and HZIncentivizedAd
// (rewarded), with their show options. Each answers through its own display listener (see HeyzapAds.cs):
// Fetch -> "available"; ShowWithOptions -> "show", then "hide" 3 s later ("failed" when nothing is fetched).
using System;

// The player stand-in reads which ad is on screen: a fullscreen ad covers the game and takes its touches.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CrosswordPlayer")]

namespace Heyzap
{
	public class HZShowOptions
	{
		public string Tag { get; set; }
	}

	public class HZIncentivizedShowOptions : HZShowOptions
	{
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static readonly HZFullscreenAd ad = new HZFullscreenAd("HZInterstitialAd", false);

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			ad.SetDisplayListener(listener == null ? null : new Action<string, string>(listener));
		}

		public static void Fetch()
		{
			ad.Fetch();
		}

		public static bool IsAvailable()
		{
			return ad.IsAvailable();
		}

		public static void ShowWithOptions(HZShowOptions showOptions)
		{
			ad.ShowWithOptions(showOptions == null ? null : showOptions.Tag);
		}
	}

	public static class HZVideoAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static readonly HZFullscreenAd ad = new HZFullscreenAd("HZVideoAd", false);

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			ad.SetDisplayListener(listener == null ? null : new Action<string, string>(listener));
		}

		public static void Fetch()
		{
			ad.Fetch();
		}

		public static bool IsAvailable()
		{
			return ad.IsAvailable();
		}

		public static void ShowWithOptions(HZShowOptions showOptions)
		{
			ad.ShowWithOptions(showOptions == null ? null : showOptions.Tag);
		}
	}

	/// <summary>Rewarded ads: a show that runs to its end also answers "incentivized_result_complete" before "hide".</summary>
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static readonly HZFullscreenAd ad = new HZFullscreenAd("HZIncentivizedAd", true);

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			ad.SetDisplayListener(listener == null ? null : new Action<string, string>(listener));
		}

		public static void Fetch()
		{
			ad.Fetch();
		}

		public static bool IsAvailable()
		{
			return ad.IsAvailable();
		}

		public static void ShowWithOptions(HZIncentivizedShowOptions showOptions)
		{
			ad.ShowWithOptions(showOptions == null ? null : showOptions.Tag);
		}
	}
}
