/*
 * Follows prompts that appear after play: the rating question, the cross-promotion ad and the
 * notification permission. RemoveAdsPrefaceTests, in the same file, checks the preface that
 * appears when a second puzzle is opened, whether it is skipped, bought unpaid, or avoided because
 * ads are already removed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using LorvoVan.CrosswordBase.UI.Scenes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Crossword.Tests
{
	public class UseCaseTests : GameTest
	{
		[Fact]
		public void RatingPromptYesLeadsToTheStoreReviewPage()
		{
			Solve("1", "1", Pets);

			// The first positive tap answers the opening question, and the second one opens the
			// store page.
			Play("tap HandleBtPositiveClicked", "tap HandleBtPositiveClicked");

			Assert.Contains("market://details?id=mobi.lorvovan.crossword.en", Application.OpenedURLs);
		}

		[Fact]
		public void RatingPromptNoLeadsToAFeedbackEmail()
		{
			Solve("1", "1", Pets);
			string asked = Screen;

			Play("tap HandleBtNegativeClicked");
			string negative = Screen;
			Play("tap HandleBtPositiveClicked");

			Assert.Contains("InitialFeedbackContainer: (shown)", asked);
			Assert.Contains("NegativeFeedbackContainer: (shown)", negative);
			// Answering No replaces the opening container with the negative one.
			Assert.DoesNotContain("InitialFeedbackContainer", negative);
			Assert.Contains(Application.OpenedURLs, url => url.StartsWith("mailto:"));
			Assert.DoesNotContain(Application.OpenedURLs, url => url.StartsWith("market:"));
		}

		[Fact]
		public void CrossPromotionAdIsShownTappedAndHidden()
		{
			Solve("1", "1", Pets);
			// The game-closed interstitial covers the screen for 3 s first.
			Play("tap HandleBtNegativeClicked", "tap HandleBtNegativeClicked", "tap HandleBtNextClicked", "wait 6", "type " + Sky, "wait 11");
			string shown = Screen;

			Play("tap HandleCrossPromotionAdClicked", "wait 1");
			string opened = Application.OpenedURLs.LastOrDefault();
			Play("tap HandleBtViewPuzzleClicked");

			// The ad must show exactly once after the second puzzle is solved.
			Assert.Single(Regex.Matches(shown, "CrossPromotionAd: \\(shown\\)"));
			Assert.StartsWith("market://details?id=", opened);
			Assert.DoesNotContain("CrossPromotionAd: (shown)", Screen);
		}

		[Fact]
		public void NotificationPermissionIsAskedOnceAndYesRegisters()
		{
			Play("tap OnBtAboutClicked");
			var about = Find<LorvoVan.CrosswordBase.UI.HUDs.AboutHUD>();
			// About makes way for the question, and its toggle shows the answer.
			Play("tap HandleBtNotificationsClicked");
			// The question replaces the About HUD instead of showing on top of it.
			bool askedFirst = Find<LorvoVan.CrosswordBase.UI.HUDs.AboutHUD>() == null && Find<Brametor.Common.UI.HUDs.Impl.TwoButtonHUD>() != null;
			Play("tap HandleBt1Clicked");
			// The about reference still points at the original HUD, whose toggle records the Yes.
			bool shown = about.TgNotifications.value;
			// On a second visit the question is not asked again, so closing leaves no two-button
			// HUD behind.
			Play("tap OnBtAboutClicked", "tap HandleBtNotificationsClicked", "tap HandleBtCloseClicked");

			Assert.True(askedFirst);
			Assert.True(shown);
			Assert.Contains("[OneSignal] RegisterForPushNotifications()", Output.ToString());
			Assert.Contains("[OneSignal] SetSubscription(True)", Output.ToString());
			Assert.Null(Find<Brametor.Common.UI.HUDs.Impl.TwoButtonHUD>());
		}
	}
}

namespace Crossword.Tests
{
	public class RemoveAdsPrefaceTests : GameTest
	{
		/// <summary>Solves a puzzle, goes back to the pack menu and opens the next puzzle, where the preface may show.</summary>
		private void OpenSecondPuzzle()
		{
			Solve("1", "1", Pets);
			// Solving the first puzzle and opening puzzle 2 from the pack menu is the path where
			// the preface appears.
			Play("wait 4", "tap HandleBtMenuClicked", "wait 3", "puzzle 2", "wait 4");
		}

		[Fact]
		public void SkippingThePrefaceOpensThePuzzleAfterAnInterstitial()
		{
			OpenSecondPuzzle();
			bool prefaceShown = Find<LorvoVan.CrosswordBase.UI.HUDs.RemoveAdsPrefaceHUD>() != null;

			// Waiting out the preface plays an interstitial and then opens the puzzle.
			Play("wait 10");

			Assert.True(prefaceShown);
			Assert.Contains("[Heyzap] HZInterstitialAd listener <- (\"hide\", \"RemoveAdsPreface\")", Output.ToString());
			// The puzzle id is read only if the gameplay scene is up; otherwise null fails the
			// comparison.
			Assert.Equal("pack-001-2", Find<GameplayBase>() != null ? Context.GameManager.CurrentGame.PuzzleMetadata.PuzzleId : null);
		}

		[Fact]
		public void AnUnpaidPurchaseFromThePrefaceOpensThePuzzleAfterItsMessage()
		{
			OpenSecondPuzzle();

			// Buy is answered unpaid, and closing the failure message still opens the puzzle.
			Play("tap HandleBtBuyClicked", "wait 2", "tap HandleButtonClicked", "wait 4");

			Assert.Contains("[UnityIAP] purchase of mobi.lorvovan.crossword.en.iap.6.removeads failed: unpaid", Output.ToString());
			Assert.NotNull(Find<GameplayBase>());
			Assert.False(Context.AdsManager.State.IsAdsRemoved);
		}

		[Fact]
		public void WithAdsRemovedThePuzzleOpensWithoutThePreface()
		{
			Solve("1", "1", Pets);
			var products = Context.GameManager.UserProductsManager;
			products.PurchaseProduct(products.RemoveAdsProduct, "test", null, null);
			// The remove-ads purchase is approved before puzzle 2 is opened, so the preface must
			// not be shown.
			UnityPurchasing.ApprovePurchaseForTest(products.RemoveAdsProductId);

			Play("wait 4", "tap HandleBtMenuClicked", "wait 3", "puzzle 2", "wait 4");

			Assert.DoesNotContain("screen.removeAdsPreface", Output.ToString());
			Assert.NotNull(Find<GameplayBase>());
		}
	}
}
