using System;
using System.Collections.Generic;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.Vignette.Impl;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class AdsTests : GameTest
	{
		[Fact]
		public void InterstitialShowsWithTheClockStoppedAndIsLogged()
		{
			Play();
			var interstitial = Context.AdsManager.Interstitial;
			interstitial.StartLoading();
			Play("wait 1");

			interstitial.Show(new FullscreenAdShowOptions("Test", false));
			Play("wait 1");
			float scaleWhileShown = Time.timeScale;
			Play("wait 4");

			Assert.Equal(0f, scaleWhileShown);
			Assert.Equal(1f, Time.timeScale);
			Assert.Contains("[UnityAnalytics] fullscreenAdShown {tag=Test}", Output.ToString());
		}

		[Fact]
		public void DisplayStrategyRefusesAnAdInsideItsIntervalAndAllowsItAfter()
		{
			Play();
			Context.CrosswordGameStatistics.NotifyGameCompleted(new CrosswordPuzzleMetadata { PuzzleId = "p1" });
			var strategy = new RCVignetteDisplayStrategy(Context.AppSettingsListener, Context.AppLifecycleManager.Session, Context.CrosswordGameStatistics);
			PlayerPrefsHelper.SetNullableLong("com.lorvovan.common.advertising.strategy.Vignette.AdPresentTime", DateTime.UtcNow.AddMinutes(-2).Ticks);

			bool allowedAfterTheInterval = strategy.CanDisplayAd();
			strategy.NotifyAdDisplayed();

			Assert.True(allowedAfterTheInterval);
			Assert.False(strategy.CanDisplayAd());
		}

		[Fact]
		public void RemovingAdsStopsTheAdsManager()
		{
			Play();
			var interstitial = Context.AdsManager.Interstitial;
			interstitial.StartLoading();
			Play("wait 1");

			((Brametor.Common.Ads.API.IAdsRemover)Context.AdsManager.State).RemoveAds();
			interstitial.Show(new FullscreenAdShowOptions("Test", false));
			Play("wait 1");

			Assert.True(Context.AdsManager.State.IsAdsRemoved);
			Assert.DoesNotContain("ShowWithOptions", Output.ToString());
		}
	}
}
