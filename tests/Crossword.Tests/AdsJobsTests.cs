using System;
using System.Linq;
using Brametor.Common.Utils;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class AdsJobsTests : GameTest
	{
		private const string VignetteLastShown = "com.lorvovan.common.advertising.strategy.Vignette.AdPresentTime";

		[Fact]
		public void VignetteAndInterstitialFollowACompletedEntryButNotABrokenOne()
		{
			Solve("1", "1", Pets);
			Play("tap HandleBtNegativeClicked", "tap HandleBtNegativeClicked", "tap HandleBtNextClicked", "wait 6");
			Play("tap OnBtSettingsClicked", "toggle TgLockCorrectWords off", "tap HandleBtCloseClicked");
			PlayerPrefsHelper.SetNullableLong(VignetteLastShown, DateTime.UtcNow.AddMinutes(-2).Ticks);

			Play("type SUN", "wait 6");
			int afterCompletedEntry = Count("ShowWithOptions(Tag = \"Vignette\")");
			PlayerPrefsHelper.SetNullableLong(VignetteLastShown, DateTime.UtcNow.AddMinutes(-2).Ticks);
			Play("cell 0 2", "tap OnBtDeleteClicked", "wait 6");

			Assert.Equal(1, afterCompletedEntry);
			Assert.Equal(1, Count("ShowWithOptions(Tag = \"Vignette\")"));
		}
	
		[Fact]
		public void InterstitialShowsWhenAGameIsClosedAndTheBackKeyClosesItFirst()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked");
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
			var ads = new System.Collections.Generic.List<Brametor.Common.CrossPromotion.API.ICrossPromotionAd>
			{
				Brametor.Common.CrossPromotion.Impl.CrossPromotionAdFactory.MakeCrossPromotionAd(Brametor.Common.App.LorvoVanAppNumber.BrametorMahjong),
				Brametor.Common.CrossPromotion.Impl.CrossPromotionAdFactory.MakeCrossPromotionAd(Brametor.Common.App.LorvoVanAppNumber.KlondikeSolitaire),
			};
			var firstPicks = new System.Collections.Generic.HashSet<Brametor.Common.App.LorvoVanAppNumber>();
			UnityEngine.Random.InitState(7);

			for (int launch = 0; launch < 20; launch++)
			{
				// Each launch of the app starts with the provider's shared state fresh.
				typeof(Brametor.Common.CrossPromotion.Impl.CrossPromotionAdProvider).TypeInitializer.Invoke(null, null);
				var provider = new Brametor.Common.CrossPromotion.Impl.CrossPromotionAdProvider(new QuaneLio.Common.Localization.LocaleHelper(), ads);
				firstPicks.Add(provider.GetCrossPromotionAdOrDefault().AppNumber);
			}

			Assert.Equal(2, firstPicks.Count);
		}
	}
}
