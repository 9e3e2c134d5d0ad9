/*
 * Builds the vignette display strategy from the running game's context and checks its interval.
 * With the saved last-shown time two minutes back it allows an ad, and right after
 * NotifyAdDisplayed records a new showing it refuses one.
 */
using System;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.Vignette.Impl;
using Xunit;

namespace Crossword.Tests
{
	public class AdsTests : GameTest
	{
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
	}
}
