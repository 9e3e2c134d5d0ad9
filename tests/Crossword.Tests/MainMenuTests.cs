/*
 * Covers the main menu flows: the pack list and its filter, navigation into packs and back, paid
 * pack purchases that are refused or approved, the crossword suggestion, removing ads, the About
 * screen, rating, and the notification reminder. Tests drive the screen with Play commands and
 * check the Screen text, the scene objects, the logged Output and the opened URLs.
 */
using System.Linq;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.UI.Scenes;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class MainMenuTests : GameTest
	{
		[Fact]
		public void PackListShowsTheBundledPacksAndAResumeAddsTheRemoteOne()
		{
			Play();
			string bundled = Screen;

			// Pausing and resuming triggers a pack update that adds the remote Breakfast pack.
			Play("pause", "resume", "wait 4");

			Assert.Contains("0_Thumbnail_0001/LbDifficulty: Easy", bundled);
			Assert.Contains("0_Thumbnail_0001/LbTitle: Warm Up", bundled);
			Assert.DoesNotContain("Breakfast", bundled);
			Assert.Contains("LbTitle: Breakfast", Screen);
		}

		[Fact]
		public void FilterChangesTheListAndIsRememberedOnTheNextStart()
		{
			// Nothing is completed yet, so the Completed filter shows its empty container and no
			// pack titles.
			Play("tap HandleCurrentFilterButtonTapped", "tap HandleToggleFilterTapped TgCompleted", "wait 3");
			string completed = Screen;

			// The filter is set back to All before Reset, so the next start must restore All from
			// saved data.
			Play("tap OnEmptyPacksContainerCompletedButtonTapped", "wait 3", "tap HandleCurrentFilterButtonTapped", "tap HandleToggleFilterTapped TgAll", "wait 3");
			Player.Reset();
			Play("wait 3");

			Assert.Contains("MainMenu/EmptyPacksContainerCompleted: (shown)", completed);
			Assert.True(!completed.Contains("LbTitle"), completed);
			Assert.Contains("CurrentFilterButtonText: All", Screen);
			// Warm Up must appear exactly once, which rules out a duplicated thumbnail after the
			// restart.
			Assert.Single(Screen.Split('\n'), line => line.EndsWith("LbTitle: Warm Up"));
		}

		[Fact]
		public void FilterWalkthroughShowsAfterTheFirstStartedGame()
		{
			Play();
			string before = Screen;

			// The walkthrough shows only once a game has been started and the player has come back
			// to the main menu.
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3", "back", "wait 5");

			Assert.DoesNotContain("FilterWalkthroughContainer", before);
			Assert.Contains("MainMenu/FilterWalkthroughContainer: (shown)", Screen);
		}

		[Fact]
		public void FreePackOpensItsPuzzlesAndBackReturnsThenQuits()
		{
			Play("pack 1");
			string packMenu = Screen;

			Play("back");
			bool mainMenu = Find<MainMenuBase>() != null;
			// Back on the main menu asks the player to quit.
			Play("back");

			Assert.Contains("LbTitle: Pets", packMenu);
			Assert.Contains("LbTitle: Sky", packMenu);
			Assert.True(mainMenu);
			Assert.True(Player.QuitRequested);
		}

		[Fact]
		public void FreeDiamondPackOpensAfterTheShapesAlert()
		{
			// Pack 2 is diamond-shaped, so an alert with a close button comes before its puzzles.
			Play("pack 2");
			bool alert = Find<Brametor.Common.UI.HUDs.Impl.CloseButtonHUD>() != null;

			Play("tap HandleBtCloseClicked", "wait 2");

			Assert.True(alert);
			Assert.Contains("LbTitle: Rest", Screen);
		}

		[Fact]
		public void PaidPackPurchaseAnsweredUnpaidShowsTheFailureAndUnlocksNothing()
		{
			Solve("1", "1", Pets);
			Play("tap HandleBtMenuClicked", "wait 3", "back", "wait 4");
			// After a solved puzzle the list shows Garden as a paid diamond pack.
			Assert.Contains("SpBuyContainer/LbBuyPrice: $1.99\n0_Thumbnail_0003/ShapeDiamond: (shown)\n0_Thumbnail_0003/LbTitle: Garden", Screen);

			// Closing the diamond alert starts the purchase, which the store answers as unpaid.
			Play("pack Garden", "tap HandleBtCloseClicked", "wait 2");

			Assert.Contains("LbMessage: The pack could not be purchased.", Screen);
			Assert.DoesNotContain("pack-004", Context.GameManager.LocalUserManager.CurrentUser.PackIds);
		}

		[Fact]
		public void BoughtPackBouncesWhenTheNextPackListShows()
		{
			Solve("1", "1", Pets);
			Play("tap HandleBtMenuClicked", "wait 3", "back", "wait 4", "pack Garden");
			Find<Brametor.Common.UI.HUDs.Impl.CloseButtonHUD>().HandleBtCloseClicked();
			// The purchase is approved in the frame after the diamond alert closes and the pack is offered.
			bool approved = false;
			// The purchase is polled for up to 300 frames until ApprovePurchaseForTest reports
			// that it found the pending pack_004 purchase.
			for (int frame = 0; frame < 300 && !approved; frame++)
			{
				Player.Frame();
				approved = UnityEngine.Purchasing.UnityPurchasing.ApprovePurchaseForTest("pack_004");
			}

			Play("wait 2", "tap HandleCurrentFilterButtonTapped", "tap HandleToggleFilterTapped TgAll", "wait 4");

			Assert.True(approved);
			// A tween factor of 1 means the bought pack's bounce ran to its end.
			Assert.Equal(1f, Player.SceneObjects.Select(go => go.GetComponent<LorvoVan.CrosswordBase.UI.Entities.Widgets.UIPackThumbnail>())
				.Single(thumbnail => thumbnail != null && thumbnail.PackMetadata.PackId == "pack-004").ContentsBounce.tweenFactor);
		}

		[Fact]
		public void SuggestionAfterACompletedPuzzleIsLoggedAndTheButtonGoes()
		{
			Play();
			// The suggestion button stays hidden until a puzzle has been completed.
			bool shownBeforeAGame = Find<LorvoVan.BrametorCrossword.UI.Scenes.MainMenu>().BtSuggestCrossword.activeInHierarchy;
			Solve("1", "1", Pets);
			Play("tap HandleBtMenuClicked", "wait 3", "back", "wait 4");
			bool shownAfterAGame = Find<LorvoVan.BrametorCrossword.UI.Scenes.MainMenu>().BtSuggestCrossword.activeInHierarchy;

			// Choosing the other author selects its text field, which takes the phone's keyboard.
			Play("tap OnBtSuggestCrosswordClicked", "tap HandleToggleSizeValueChanged 15x15", "tap HandleToggleDifficultyValueChanged Hard",
				"toggle OtherAuthorToggle on", "type Jane Doe", "tap HandleBtSubmitClicked", "wait 3", "pack 1", "back", "wait 4");

			Assert.False(shownBeforeAGame);
			Assert.True(shownAfterAGame);
			// The logged event carries the chosen size, the difficulty, the typed author and the
			// device type.
			Assert.Contains("[UnityAnalytics] userCrosswordSuggestion {size=15x15, difficulty=Hard, author=Jane Doe, device=phone}", Output.ToString());
			Assert.Null(Find<LorvoVan.CrosswordBase.UI.HUDs.SuggestPuzzleHUD>());
			Assert.False(Find<LorvoVan.BrametorCrossword.UI.Scenes.MainMenu>().BtSuggestCrossword.activeInHierarchy);
		}

		[Fact]
		public void RemoveAdsAnsweredUnpaidShowsTheFailureAndRestoreFindsNothing()
		{
			// The button shows once a game was started.
			Play("tap OnBtRemoveAdsClicked");
			// Count reads the output log; exactly one "nothing handles" line means the button was
			// not on screen.
			bool hiddenBeforeAGame = Count("nothing on the screen handles 'OnBtRemoveAdsClicked'") == 1;
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3", "back", "wait 4", "tap OnBtRemoveAdsClicked");
			string confirmation = Screen;

			// Bt1 is the "Buy Now" button, and the store answers the purchase as unpaid.
			Play("tap HandleBt1Clicked", "wait 2");
			string failure = Screen;
			// The failure message is closed, and restoring from About finds no owned product.
			Play("tap HandleButtonClicked", "tap OnBtAboutClicked", "tap HandleBtRestoreProductsClicked", "wait 2");

			Assert.True(hiddenBeforeAGame);
			Assert.Contains("LbBt1: Buy Now $1.99", confirmation);
			Assert.Contains("LbMessage: The purchase could not be completed.", failure);
			Assert.Contains("LbMessage: Your purchases have been restored.", Screen);
			Assert.False(Context.AdsManager.State.IsAdsRemoved);
		}

		[Fact]
		public void AboutShowsTheVersionOpensItsLinksAndTurnsOnNotifications()
		{
			Play("tap OnBtAboutClicked");
			string about = Screen;

			Play("tap HandleBtContactClicked", "tap HandleBtPrivacyClicked", "tap HandleBtFacebookClicked", "tap HandleBtTwitterClicked", "tap HandleBtCreditsClicked");
			bool credits = Find<LorvoVan.CrosswordBase.UI.HUDs.AboutHUD>().CreditsContainer.gameObject.activeInHierarchy;
			// The first tap asks; a No leaves the toggle for the next visit.
			Play("tap HandleBtNotificationsClicked", "tap HandleBt2Clicked", "tap OnBtAboutClicked", "tap HandleBtNotificationsClicked", "toggle TgNotifications on");
			// The easter-egg handler is tapped a fixed number of times; only the notification log
			// lines are checked afterwards.
			Play(System.Linq.Enumerable.Repeat("tap HandleEasterEggTap", 18).ToArray());

			Assert.Contains("AboutHUD/LbVersion: Version 1.0", about);
			// Contact, privacy, Facebook and Twitter each open one URL, in that order; credits
			// opens none.
			Assert.Equal(4, Application.OpenedURLs.Count);
			Assert.StartsWith("mailto:", Application.OpenedURLs[0]);
			Assert.Contains("facebook", Application.OpenedURLs[2]);
			Assert.Contains("twitter", Application.OpenedURLs[3]);
			Assert.True(credits);
			Assert.Contains("[OneSignal] RegisterForPushNotifications", Output.ToString());
			Assert.Contains("[OneSignal] SendTag(\"platform\", \"android\")", Output.ToString());
			Assert.Contains("[OneSignal] SendTag(\"debug\", \"true\")", Output.ToString());
		}

		[Fact]
		public void RatingFromAboutLeadsToTheStoreOrTheFeedbackEmail()
		{
			Play("tap OnBtAboutClicked", "tap HandleBtRateAppClicked", "wait 1", "tap HandleBtPositiveClicked", "wait 1");
			string positive = string.Join(" ", Application.OpenedURLs);
			// The list is cleared so that the negative path's mail link lands at index 0.
			Application.OpenedURLs.Clear();

			Play("tap OnBtAboutClicked", "tap HandleBtRateAppClicked", "wait 1", "tap HandleBtNegativeClicked", "wait 1");

			Assert.Contains("market://details?id=mobi.lorvovan.crossword.en", positive);
			Assert.StartsWith("mailto:", Application.OpenedURLs[0]);
		}

		[Fact]
		public void NotificationReminderAfterThreeStartedGamesAndNoLeavesThemOff()
		{
			Play("tap HandleCurrentFilterButtonTapped", "tap HandleFilterScreenOverlayTapped");
			for (int i = 0; i < 3; i++)
			{
				// Three started games are recorded directly in the statistics to meet the
				// reminder's threshold without playing.
				Context.CrosswordGameStatistics.NotifyGameStarted(new CrosswordPuzzleMetadata { PuzzleId = "p" + i });
			}
			// The reminder shows on returning to the main menu.
			Play("pack 1", "back", "wait 5");
			bool asked = Screen.Contains("LbTitle: Stay in the loop");

			// Bt2 declines, so the HUD closes and nothing is registered for push.
			Play("tap HandleBt2Clicked");

			Assert.True(asked);
			Assert.DoesNotContain("RegisterForPushNotifications", Output.ToString());
			Assert.Null(Find<Brametor.Common.UI.HUDs.Impl.TwoButtonHUD>());
		}
	}
}
