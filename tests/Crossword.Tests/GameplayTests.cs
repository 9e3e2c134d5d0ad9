/*
 * Drives the game end to end by passing scripted input commands to Play, then reads the rendered
 * Screen text, scene objects found with Find, and the shared Context managers. Most tests open the
 * 3x3 Pets puzzle in pack 1 through OpenPets before any board input. Board assertions match a dump
 * that starts with "board: (selected row column orientation)" and then has one line per row, with
 * "." for an empty white cell and "#" for a shaded one. One test points Resources.Root at a copied
 * bundle so that a generated pack replaces pack 1, and it restores the root in finally.
 */
using System.IO;
using System.Linq;
using LorvoVan.CrosswordBase.UI.Appearance;
using LorvoVan.CrosswordBase.UI.Scenes;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class GameplayTests : GameTest
	{
		/// <summary>Opens the first bundled puzzle and closes the first-time walkthrough.</summary>
		private void OpenPets()
		{
			// The "wait 6" lets the loading HUD pass before Dismiss is tapped; every later command
			// assumes the board is interactive.
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss");
		}

		[Fact]
		public void OpeningAPuzzleShowsTheLoadingHudThenTheBoardCluesAndKeyboard()
		{
			Play("pack 1", "puzzle 1");
			// The screen is captured before any waiting, so the loading HUD's title and message
			// are still in it.
			string loading = Screen;

			Play("wait 6", "tap Dismiss");

			Assert.Contains("LoadPuzzleFullscreenHUD/LbTitle: Loading...", loading);
			Assert.Contains("LoadPuzzleFullscreenHUD/LbMessage: \"Pets\"", loading);
			// Pets is 3x3 with a shaded centre cell, and the selection starts at row 0, column 0,
			// across.
			Assert.Contains("board: (selected 0 0 across)\n  . . . \n  . # . \n  . . . \n", Screen);
			Assert.Contains("UIBigAcrossClue/LbClue: Feline pet", Screen);
			// Only children whose names start with "Key" are counted, so the keyboard's other
			// buttons are excluded.
			Assert.Equal(26, Find<GameplayBase>().GetComponentsInChildren<LorvoVan.CrosswordBase.UI.Components.UIKeyboardButton>().Count(k => k.name.StartsWith("Key")));
		}

		[Fact]
		public void PuzzleIsPlayedOnTheBoardToCompletionAndScored()
		{
			// Row 2 is filled with BEE first and row 0 with CAT second; the expected selection of
			// 1 0 down shows the cursor moving on to the unfilled part of the down word in column
			// 0.
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss", "cell 2 0", "type BEE", "cell 0 0", "type CAT");
			Assert.Contains("board: (selected 1 0 down)\n  C A T \n  . # . \n  B E E \n", Screen);

			// "AO" fills the two remaining cells, (1,0) and (1,2), which completes the grid; the
			// wait lets the completion presenter appear.
			Play("type AO", "wait 10");

			var puzzle = Context.GameManager.CurrentGame.PuzzleMetadata;
			Assert.True(puzzle.Completed);
			Assert.Contains("PuzzleCompletedPresenter/LbPoints: " + puzzle.Score, Screen);
			// The user starts with a total of zero, so after a single puzzle the total equals that
			// puzzle's score.
			Assert.Equal(puzzle.Score, Context.GameManager.LocalUserManager.CurrentUser.TotalScore);
			Assert.Equal(1, Context.CrosswordGameStatistics.CompletedGames);
		}

		[Fact]
		public void APuzzleWithAWhiteCellForEachCellOfTheBoardOpens()
		{
			// A 15x15 grid with no shaded square, so no white cell of the board is left unused.
			string grid = string.Join("\\n", Enumerable.Range(0, 15).Select(r => new string(Enumerable.Range(0, 15).Select(c => (char)('A' + (r + c) % 26)).ToArray())));
			// With no shaded squares, each row is one across word and each column is one down
			// word, so each direction needs 15 clues.
			string clues = string.Concat(Enumerable.Repeat("Clue\\n", 15));
			string bundled = Resources.Root;
			// The root moves to a copy under the player's data path so that overwriting
			// pack-001.json leaves the bundled files untouched.
			Resources.Root = Path.Combine(Player.DataPath, "Resources");
			foreach (string file in Directory.GetFiles(bundled, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(Resources.Root, Path.GetRelativePath(bundled, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				// File.Copy without overwrite throws if the target already exists, so the data
				// path must not yet hold a Resources copy.
				File.Copy(file, copy);
			}
			// The replacement keeps id pack-001 and number 1, so "pack 1" and "puzzle 1" open the
			// 15x15 puzzle.
			File.WriteAllText(Path.Combine(Resources.Root, "Packs", "pack-001.json"), "{\"id\": \"pack-001\", \"title\": \"Big\", \"author\": \"\", \"number\": 1, \"size\": \"15x15\", \"difficulty\": \"Easy\", \"shape\": \"square\", \"offset\": 0, \"puzzles\": [{\"id\": \"big-1\", \"title\": \"Big\", \"author\": \"\", \"number\": 1, \"contents\": \"<ACROSS PUZZLE V2>\\n<TITLE>\\nBig\\n<AUTHOR>\\nTester\\n<COPYRIGHT>\\n2026\\n<SIZE>\\n15x15\\n<GRID>\\n" + grid + "\\n<ACROSS>\\n" + clues + "<DOWN>\\n" + clues + "\"}]}");
			try
			{
				Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss");
			}
			finally
			{
				// The root is restored in finally, so a failing Play cannot leave later tests
				// reading the copy.
				Resources.Root = bundled;
			}

			// Only the first row is checked: fifteen empty white cells.
			Assert.Contains("board: (selected 0 0 across)\n  " + string.Concat(Enumerable.Repeat(". ", 15)) + "\n", Screen);
		}

		[Fact]
		public void SelectionMovesByCellsWordsAndOrientationAndDeleteClears()
		{
			OpenPets();

			// OpenPets already selects 0 0 across, so tapping the same cell again switches the
			// orientation to down.
			Play("cell 0 0");
			string secondTap = Screen;
			Play("tap OnBtNextLetterClicked");
			string nextLetter = Screen;
			// X is typed at 1 0, previous letter returns there, delete clears the X, and next word
			// jumps to the down word that starts at 0 2, leaving the board empty again.
			Play("type X", "tap OnBtPreviousLetterClicked", "tap OnBtDeleteClicked", "tap OnBtNextWordClicked");

			Assert.Contains("board: (selected 0 0 down)", secondTap);
			Assert.Contains("board: (selected 1 0 down)", nextLetter);
			Assert.Contains("board: (selected 0 2 down)\n  . . . \n  . # . \n  . . . \n", Screen);
		}

		[Fact]
		public void LockCorrectWordsAndSkipFilledCellsFollowTheirSettings()
		{
			OpenPets();
			// CAT is correct, so with locking on, the X typed at 0 1 is refused and the row stays
			// CAT.
			Play("type CAT", "cell 0 1", "type X");
			string locked = Screen;

			// With both settings off, the X replaces the locked A, and the cursor moves to the
			// already filled 0 2 instead of skipping it.
			Play("tap OnBtSettingsClicked", "toggle TgLockCorrectWords off", "toggle TgSkipFilledCells off", "tap HandleBtCloseClicked", "cell 0 1", "type X");

			Assert.Contains("  C A T \n", locked);
			Assert.Contains("board: (selected 0 2 across)\n  C X T \n", Screen);
		}

		[Fact]
		public void AssistanceShowsClearsAndRevealsLetters()
		{
			OpenPets();
			Play("type CXT", "toggle TgShowErrors on");
			var wrong = Find<GameplayBase>().UIWhiteSquareCells.Single(c => c.Row == 0 && c.Column == 1);
			// Show errors marks the wrong cell by giving its letter the appearance's
			// LetterIncorrect colour.
			bool markedWrong = wrong.LbLetter.color.Equals(wrong.Appearance.LetterIncorrect);

			// Clear errors removes the X at 0 1; reveal letter then fills only the selected cell 2
			// 0 with B.
			Play("tap HandleBtClearErrorsClicked", "cell 2 0", "tap OnBtRevealLetterClicked");
			string afterLetter = Screen;
			Play("tap OnBtRevealWordClicked");
			string afterWord = Screen;
			// Reveal all asks for confirmation first, and Bt1 accepts; the revealed grid counts as
			// completed.
			Play("tap OnBtRevealAllClicked", "tap HandleBt1Clicked", "wait 3");

			Assert.True(markedWrong);
			Assert.Contains("  C . T \n  . # . \n  B . . \n", afterLetter);
			Assert.Contains("  C . T \n  . # O \n  B . E \n", afterWord);
			Assert.Contains("  C A T \n  A # O \n  B E E \n", Screen);
			Assert.True(Context.GameManager.CurrentGame.PuzzleMetadata.Completed);
		}

		[Fact]
		public void LookUpOpensTheSourceWithTheClueThenShowsTheAdPreface()
		{
			OpenPets();

			// The first lookup tap opens the source page directly; the second one shows the ad
			// preface first.
			Play("tap OnBtLookupClicked", "wait 2", "tap OnBtLookupClicked");
			bool preface = Find<LorvoVan.CrosswordBase.UI.HUDs.LookUpAdPrefaceHUD>() != null;
			Play("wait 8");

			// The pattern holds one encoded question mark per empty cell of the three-letter word,
			// followed by the clue with its space encoded.
			Assert.Equal("http://www.onelook.com/reverse-dictionary.shtml?s=%3F%3F%3F:Feline%20pet", Application.OpenedURLs[0]);
			Assert.True(preface);
			Assert.Contains("[Heyzap] HZInterstitialAd listener <- (\"hide\", \"LookUpPreface\")", Output.ToString());
			// A second URL is opened only after the preface's interstitial hides, which the "wait
			// 8" allows for.
			Assert.Equal(2, Application.OpenedURLs.Count);
		}

		[Fact]
		public void SettingsChangeTheGameAndAreRemembered()
		{
			OpenPets();
			var cell = Find<GameplayBase>().UIWhiteSquareCells[0];
			// The colour is read before the appearance changes, so the later comparison detects
			// the new theme on the same cell object.
			Color classicBackground = cell.SpBackground.color;

			Play("tap OnBtSettingsClicked", "toggle TgShowClock off", "toggle TgSounds off", "tap HandleBtNextGameplayAppearanceClicked", "tap HandleBtNextLookupSourceClicked", "tap HandleBtCloseClicked");
			// With the clock off, no LbTime label is left on the screen.
			bool clockShown = Screen.Contains("LbTime");
			// Leaving through the menu returns to the pack menu; the settings checked below must
			// still hold there.
			Play("tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3");

			Assert.False(clockShown);
			Assert.NotEqual(classicBackground, cell.SpBackground.color);
			Assert.NotNull(Find<PackMenu>());
			Assert.False(Context.GameManager.GameTimerEnabled);
			Assert.False(Context.GameManager.SoundsEnabled);
			Assert.Equal("crosswordnexus.com", Context.GameManager.LocalUserManager.CurrentUser.LookUpSource);
		}

		[Fact]
		public void InstructionsShowTheWalkthroughAgain()
		{
			OpenPets();

			Play("tap OnBtSettingsClicked", "tap HandleBtInstructionsClicked", "wait 1");

			Assert.NotNull(Find<LorvoVan.CrosswordBase.UI.HUDs.WalkthroughHUD>());
		}

		[Fact]
		public void FinishedPuzzleLeadsToTheNextOrIsViewedOrPlayedAgain()
		{
			Solve("1", "1", Pets);
			// The two negative taps dismiss the rating prompt; typing X into the viewed, already
			// completed puzzle must not count a second completion.
			Play("tap HandleBtNegativeClicked", "tap HandleBtNegativeClicked", "tap HandleBtViewPuzzleClicked", "wait 2", "cell 0 1", "type X", "wait 3");
			int completeCount = Context.GameManager.CurrentGame.PuzzleMetadata.CompleteCount;

			Play("tap OnBtSettingsClicked", "tap HandleBtMenuClicked", "wait 3");
			string packMenu = Screen;
			Play("puzzle 1");
			string alreadyCompleted = Screen;
			// Bt1 accepts the "already completed" message and starts the puzzle over with an empty
			// board.
			Play("tap HandleBt1Clicked", "wait 8");

			Assert.Equal(1, completeCount);
			Assert.Equal(1, Context.CrosswordGameStatistics.CompletedGames);
			Assert.Contains("LbMessage: You have already completed this puzzle.", alreadyCompleted);
			Assert.Contains("board: (selected 0 0 across)\n  . . . \n  . # . \n  . . . \n", Screen);
			// Replaying leaves the pack's fill progress above zero.
			Assert.True(Context.GameManager.GetUserPacksUseCase.UserPacks.Single(p => p.PackId == "pack-001").FillProgress > 0);
		}

		[Fact]
		public void AFullGridWithWrongLettersOffersToShowTheErrors()
		{
			OpenPets();

			// The eight letters fill every white cell with one wrong letter (X at 0 1), so the
			// full-grid HUD offers help instead of completing the puzzle.
			Play("type CXTBEEAO", "wait 2");
			string hud = Screen;
			// Accepting the offer turns the show-errors toggle on.
			Play("tap HandleBt1Clicked", "wait 1");

			Assert.Contains("LbMessage: The puzzle is full but one letter is wrong.", hud);
			Assert.Contains("Gameplay/TgShowErrors: [x]", Screen);
			Assert.False(Context.GameManager.CurrentGame.PuzzleMetadata.Completed);
		}

		[Fact]
		public void ClockCountsThePlayedTime()
		{
			OpenPets();
			Play("pause");
			// Pausing first makes SavedTime read a stored value that is not still counting.
			int start = SavedTime();

			Play("resume", "wait 59", "pause");

			// Fifty-nine seconds of play must add 59000 ms, within 200 ms either way.
			Assert.InRange(SavedTime() - start, 59800, 60200);
		}

		[Fact]
		public void ALongFrameRefreshesOnce()
		{
			// The reporter is built with a 100 ms interval and started outside any scene.
			var reporter = new LorvoVan.CrosswordBase.Controller.RefreshReporters.Impl.TimedRefreshReporter(100);
			int refreshes = 0;
			reporter.ShouldRefresh += (sender, e) => refreshes++;
			reporter.Start();

			Player.Run(0.05f);
			// A single 1 s frame spans ten intervals, yet only one refresh may be raised.
			Player.Frame(1f);

			Assert.Equal(1, refreshes);
		}

		[Fact]
		public void LeavingKeepsTheLettersSelectionAndTimeForTheNextStart()
		{
			OpenPets();
			Play("type CA", "wait 5", "pause");
			int time = SavedTime();
			var game = Context.GameManager;
			var puzzle = game.CurrentGame.PuzzleMetadata;
			// Closing the app saves what was typed and played since.
			Play("resume", "type T", "wait 2", "quit");
			// The game is reloaded from storage after quitting, so this reads the time that the
			// quit saved.
			int closed = game.LoadUserGame(game.LoadAcrossPuzzle(puzzle)).TotalMilliseconds;
			// Reset starts a new run on the same saved data.
			Player.Reset();

			Play("pack 1", "puzzle 1", "wait 6");

			// After the T at 0 2 the cursor had moved to the start of the next across word, which
			// is the saved selection 2 0.
			Assert.Contains("board: (selected 2 0 across)\n  C A T \n", Screen);
			Assert.True(time >= 5000);
			// The closing save includes the two seconds played after resuming.
			Assert.True(closed >= time + 2000);
		}
	}
}
