// Stand-in for the Heyzap ads SDK: its entry point HeyzapAds, and the fullscreen ad behaviour that
// HZInterstitialAd, HZVideoAd and HZIncentivizedAd share. No ad network is reached: a fetch always
// succeeds, and a shown ad closes by itself after a few seconds of unscaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;

		public static void Start(string publisherId, int options)
		{
			Print("HeyzapAds.Start(" + Quote(publisherId) + ", " + options + ")");
		}

		public static void HideDebugLogs()
		{
			Print("HeyzapAds.HideDebugLogs()");
		}

		public static void PauseExpensiveWork()
		{
			Print("HeyzapAds.PauseExpensiveWork()");
		}

		public static void ShowMediationTestSuite()
		{
			Print("HeyzapAds.ShowMediationTestSuite()");
		}

		/// <summary>True only while a fullscreen ad is showing; that ad is then closed.</summary>
		public static bool OnBackPressed()
		{
			List<HZFullscreenAd> showing = HZFullscreenAd.All.FindAll(ad => ad.Showing);
			Print("HeyzapAds.OnBackPressed() = " + (showing.Count > 0));
			foreach (HZFullscreenAd ad in showing)
			{
				ad.Close(false);
			}
			return showing.Count > 0;
		}

		internal static void Print(string line)
		{
			Console.WriteLine("[Heyzap] " + line);
		}

		internal static string Quote(string s)
		{
			return s == null ? "null" : "\"" + s + "\"";
		}
	}

	/// <summary>One fullscreen ad type of the SDK: its listener, whether an ad is fetched, and the ad on screen.</summary>
	internal sealed class HZFullscreenAd
	{
		internal static readonly List<HZFullscreenAd> All = new List<HZFullscreenAd>();

		private const float ShowSeconds = 3f;

		private readonly string name;
		private readonly bool incentivized;
		private Action<string, string> listener;
		private bool fetched;
		private string showingTag;
		private int shows;

		internal HZFullscreenAd(string name, bool incentivized)
		{
			this.name = name;
			this.incentivized = incentivized;
			All.Add(this);
			Player.Restarted += () => fetched = Showing = false;
		}

		internal bool Showing { get; private set; }

		internal void SetDisplayListener(Action<string, string> displayListener)
		{
			HeyzapAds.Print(name + ".SetDisplayListener(" + (displayListener == null ? "null" : "listener") + ")");
			listener = displayListener;
		}

		internal void Fetch()
		{
			HeyzapAds.Print(name + ".Fetch()");
			fetched = true;
			Answer("available", string.Empty);
		}

		internal bool IsAvailable()
		{
			HeyzapAds.Print(name + ".IsAvailable() = " + fetched);
			return fetched;
		}

		internal void ShowWithOptions(string tag)
		{
			tag = tag ?? string.Empty;
			HeyzapAds.Print(name + ".ShowWithOptions(Tag = " + HeyzapAds.Quote(tag) + ")");
			if (!fetched)
			{
				Answer("failed", tag);
				return;
			}
			fetched = false;
			Showing = true;
			showingTag = tag;
			shows++;
			Answer("show", tag);
			new Task(CloseLater(shows));
		}

		/// <summary>Closes the ad on screen: watched to the end, or dismissed early (back button).</summary>
		internal void Close(bool watchedToEnd)
		{
			Showing = false;
			if (incentivized)
			{
				Answer(watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete", showingTag);
			}
			Answer("hide", showingTag);
		}

		/// <summary>Unscaled time, because the game sets Time.timeScale to 0 while an ad shows.</summary>
		private IEnumerator CloseLater(int show)
		{
			yield return new WaitForSecondsRealtime(ShowSeconds);
			if (Showing && shows == show)
			{
				Close(true);
			}
		}

		private void Answer(string state, string tag)
		{
			HeyzapAds.Print(name + " listener <- (" + HeyzapAds.Quote(state) + ", " + HeyzapAds.Quote(tag) + ")");
			if (listener != null)
			{
				listener(state, tag);
			}
		}
	}
}
