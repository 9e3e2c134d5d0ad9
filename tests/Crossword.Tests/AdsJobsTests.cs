/*
 * Drives the game with typed commands and checks its ads by counting ad lines in the captured
 * console output. The tests cover a vignette after a completed entry but not after a broken one,
 * and the GameAbandoned interstitial pausing the clock and taking the back key first. They also
 * cover no ads and no button once ad removal is bought, and a cross-promotion first pick that
 * varies.
 */
using System;
using System.Linq;
using Brametor.Common.Utils;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class AdsJobsTests : GameTest
	{
		/// <summary>
		/// This is the last-vignette-time key; the tests set it two minutes back in ticks so the
		/// strategy's interval has passed.
		/// </summary>
		private const string VignetteLastShown = "com.lorvovan.common.advertising.strategy.Vignette.AdPresentTime";

		[Fact]
		public void VignetteAndInterstitialFollowACompletedEntryButNotABrokenOne()
		{
			Solve("1", "1", Pets);
			Play("tap HandleBtNegativeClicked", "tap HandleBtNegativeClicked", "tap HandleBtNextClicked", "wait 6");
			Play("tap OnBtSettingsClicked", "toggle TgLockCorrectWords off", "tap HandleBtCloseClicked");
			PlayerPrefsHelper.SetNullableLong(VignetteLastShown, DateTime.UtcNow.AddMinutes(-2).Ticks);

			// SUN is how the Sky answers begin, so it fills one entry; the vignette count right
			// after must be 1.
			Play("type SUN", "wait 6");
			int afterCompletedEntry = Count("ShowWithOptions(Tag = \"Vignette\")");
			// The clock is pushed back again so the interval cannot be what stops a vignette after
			// the delete; the count staying at 1 shows a broken entry brings none.
			PlayerPrefsHelper.SetNullableLong(VignetteLastShown, DateTime.UtcNow.AddMinutes(-2).Ticks);
			Play("cell 0 2", "tap OnBtDeleteClicked", "wait 6");

			Assert.Equal(1, afterCompletedEntry);
			Assert.Equal(1, Count("ShowWithOptions(Tag = \"Vignette\")"));
		}
	
		[Fact]
		public void InterstitialShowsWhenAGameIsClosedAndTheBackKeyClosesItFirst()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked");
			// Read before the back key: timeScale 0 here, and 1 after the ad closes.
			bool pausedClock = Time.timeScale == 0f;

			Play("back");

			Assert.Equal(1, Count("ShowWithOptions(Tag = \"GameAbandoned\")"));
			Assert.True(pausedClock);
			Assert.Contains("[Heyzap] HeyzapAds.OnBackPressed() = True", Output.ToString());
			Assert.NotNull(Find<LorvoVan.CrosswordBase.UI.Scenes.PackMenu>());
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void RemovedAdsShowNoMoreAdsAndHideTheRemoveAdsButton()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3", "back", "wait 5");
			var removeAdsButton = Find<LorvoVan.CrosswordBase.UI.Scenes.MainMenuBase>().BtRemoveAds.gameObject;
			bool shownAfterAGame = removeAdsButton.activeInHierarchy;
			var products = Context.GameManager.UserProductsManager;
			products.PurchaseProduct(products.RemoveAdsProduct, "test", null, null);
			UnityEngine.Purchasing.UnityPurchasing.ApprovePurchaseForTest(products.RemoveAdsProductId);
			int adsBefore = Count("ShowWithOptions");

			Play("wait 1", "pack 1", "puzzle 2", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3", "back", "wait 5");

			Assert.True(shownAfterAGame);
			Assert.False(removeAdsButton.activeInHierarchy);
			Assert.Equal(adsBefore, Count("ShowWithOptions"));
			Assert.True(Context.AdsManager.State.IsAdsRemoved);
		}

		[Fact]
		public void CrossPromotionFirstPickCanBeEitherApp()
		{
			var firstPicks = new System.Collections.Generic.HashSet<string>();

			for (int launch = 0; launch < 40; launch++)
			{
				// Each launch loads the game afresh, so the provider's shared state is as a new process has it.
				var game = new System.Runtime.Loader.AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(PlayerPrefsHelper).Assembly.Location);
				// Types are looked up by name in the new context, since the test's compiled
				// references point at the copy already loaded.
				var make = game.GetType("Brametor.Common.CrossPromotion.Impl.CrossPromotionAdFactory").GetMethod("MakeCrossPromotionAd");
				var ads = (System.Collections.IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(game.GetType("Brametor.Common.CrossPromotion.API.ICrossPromotionAd")));
				foreach (string app in new[] { "BrametorMahjong", "KlondikeSolitaire" })
				{
					ads.Add(make.Invoke(null, new[] { Enum.Parse(game.GetType("Brametor.Common.App.LorvoVanAppNumber"), app) }));
				}
				dynamic provider = Activator.CreateInstance(game.GetType("Brametor.Common.CrossPromotion.Impl.CrossPromotionAdProvider"), Activator.CreateInstance(game.GetType("QuaneLio.Common.Localization.LocaleHelper")), ads);
				firstPicks.Add(provider.GetCrossPromotionAdOrDefault().AppNumber.ToString());
			}

			Assert.Equal(2, firstPicks.Count);
		}
	}
}
