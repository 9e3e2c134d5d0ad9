/*
 * Exercises model and controller classes directly, without a scene: the puzzle text parser, saved
 * games, look-up URLs, persistence of users and packs, pack index updates, and pack list
 * filtering. Managers share one TextFileManager, and new manager instances are built to read back
 * what others saved, so each check covers the stored form. Tests that update the pack index run
 * the player for a while so that the asynchronous download can finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Persistence.Impl;
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Index.Impl;
using LorvoVan.CrosswordBase.Controller.UseCases.Impl;
using LorvoVan.CrosswordBase.Model.Downloaders.Local.Impl;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.CrosswordBase.Model.Filters.Commands.Impl;
using LorvoVan.CrosswordBase.Model.Loaders.Impl;
using LorvoVan.CrosswordBase.Model.LookUp.Impl;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Model.Parser.Impl;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Managers;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Storage;
using LorvoVan.CrosswordBase.Storage.Impl;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class ModelTests : Device
	{
		/// <summary>
		/// Every manager in a test reads and writes through this one instance, so a fresh manager
		/// sees earlier saves.
		/// </summary>
		private readonly TextFileManager files = new TextFileManager();

		[Fact]
		public void PuzzleTextIsParsedIntoGridNumbersAndClues()
		{
			// Numbering follows the grid: 1 starts CAT across and CAB down at 0 0, 2 starts TOE at
			// 0 2, and 3 starts BEE at 2 0.
			IAcrossPuzzle puzzle = new AcrossPuzzleLoader().LoadAcrossPuzzle(Puzzles.Stored("p1", Puzzles.Pets));

			Assert.Equal("p1", puzzle.ID);
			// The "." in the middle grid row becomes a shaded cell.
			Assert.IsAssignableFrom<IShadedSquareCell>(puzzle.Grid.Cells[1, 1]);
			Assert.Equal(new[] { "1 CAT Feline pet", "3 BEE Buzzing insect" }, puzzle.AcrossEntries.Select(e => e.Number + " " + e.Answer + " " + e.Clue));
			Assert.Equal(new[] { "1 CAB Taxi", "2 TOE Foot digit" }, puzzle.DownEntries.Select(e => e.Number + " " + e.Answer + " " + e.Clue));
		}

		[Fact]
		public void PuzzleTextWithAMissingSectionIsRejected()
		{
			// Renaming the AUTHOR tag leaves a required section missing.
			var parser = new AcrosPuzzleV2Parser(Puzzles.Pets.Replace("<AUTHOR>", "<WRITER>"), "p1");

			Assert.Throws<InvalidPuzzleSectionException>(() => parser.Parse());
		}

		[Fact]
		public void SavedGameResumesWithItsLettersAndSelectedCell()
		{
			IAcrossPuzzle puzzle = new AcrossPuzzleLoader().LoadAcrossPuzzle(Puzzles.Stored("p1", Puzzles.Pets));
			var game = new UserGameManager(new UserGameStorage(files)).LoadUserGame("user", puzzle);
			((IUserWhiteSquareCell)game.Puzzle.Cells[0, 1]).Letter = 'A';
			game.CurrentSelectionPosition = new Position(2, 0);
			// Saving and loading go through new managers, so the resumed letter and position must
			// come from storage.
			new UserGameManager(new UserGameStorage(files)).SaveUserGame(game);

			var resumed = new UserGameManager(new UserGameStorage(files)).LoadUserGame("user", puzzle);

			Assert.Equal('A', ((IUserWhiteSquareCell)resumed.Puzzle.Cells[0, 1]).Letter);
			Assert.Equal(new Position(2, 0), resumed.CurrentSelectionPosition);
		}

		[Fact]
		public void LookUpUrlKeepsEachValueWhole()
		{
			var nexus = new LookUpSource("crosswordnexus.com", "Crossword Nexus", "http://www.crosswordnexus.com/finder.php?clue={0}&pattern={1}");

			// The clue and the pattern are each filled into their own placeholder.
			string url = nexus.GetQueryURL(new LookUpParams { Clue = "Tea & biscuits #1 + jam", Pattern = "T?A" });

			// The ampersand, hash, plus and question mark are percent-encoded and spaces become
			// %20, so no value splits the query.
			Assert.Equal("http://www.crosswordnexus.com/finder.php?clue=Tea%20%26%20biscuits%20%231%20%2B%20jam&pattern=T%3FA", url);
		}

		[Fact]
		public void LocalUserAndPackProgressAreSavedAndLoaded()
		{
			var users = new LocalUserManager(new LocalUserStorage(files));
			users.CurrentUser.ShowPacksFilter = ShowPacksFilter.Completed;
			users.CurrentUser.LookUpSource = "dictionary";
			users.CurrentUser.TotalScore = 120;
			users.AddProduct("remove_ads");
			var packs = new PackMetadataManager(new PackMetadataStorage(files));
			var pack = new PackMetadata { PackId = "pack-1", Title = "Warm Up", Opened = true };
			pack.PuzzleMetadatas = new List<ICrosswordPuzzleMetadata> { new CrosswordPuzzleMetadata { PuzzleId = "p1", Score = 30, Completed = true, FillProgress = 100 } };
			packs.Save(pack);

			var user = new LocalUserManager(new LocalUserStorage(files)).CurrentUser;
			var loaded = new PackMetadataManager(new PackMetadataStorage(files)).LoadPackMetadata("pack-1");

			Assert.Equal(new object[] { ShowPacksFilter.Completed, "dictionary", 120, "remove_ads" }, new object[] { user.ShowPacksFilter, user.LookUpSource, user.TotalScore, user.ProductsIds.Single() });
			Assert.Equal(new object[] { "Warm Up", true, 30, true, 100 }, new object[] { loaded.Title, loaded.Opened, loaded.PuzzleMetadatas[0].Score, loaded.PuzzleMetadatas[0].Completed, loaded.PuzzleMetadatas[0].FillProgress });
			// A pack that was never saved loads as null.
			Assert.Null(new PackMetadataManager(new PackMetadataStorage(files)).LoadPackMetadata("pack-2"));
		}

		[Fact]
		public void PackIndexIsUpdatedFromTheDownloaderAndFreePacksGoToTheUser()
		{
			var users = new LocalUserManager(new LocalUserStorage(files));
			var index = new PackIndexManager(files);
			var packs = new PackMetadataManager(new PackMetadataStorage(files));
			var updateUserPacks = new UpdateUserPacksUseCase(users, index, new AddUserPacksUseCase(users));
			var update = new UpdatePackIndexUseCase(index, new BundleResourcesPacksDownloader(), new SavePacksUseCase(packs, new CrosswordPuzzleStorage(files)), updateUserPacks);
			var results = new List<int>();

			// The first update reports two new packs; the second, run after the index is saved,
			// reports none.
			update.Update(newPacks => results.Add(newPacks.Count), () => results.Add(-1));
			Player.Run(2.5f);
			update.Update(newPacks => results.Add(newPacks.Count), () => results.Add(-1));
			Player.Run(2.5f);

			Assert.Equal(new[] { 2, 0 }, results);
			Assert.Equal(new[] { "pack-001", "pack-002" }, new PackIndexManager(files).Index.Packs.Select(p => p.PackId));
			Assert.Equal(new[] { "pack-001", "pack-002" }, users.CurrentUser.PackIds);
			Assert.Equal(2, packs.LoadPackMetadata("pack-001").PuzzleMetadatas.Count);
		}

		[Fact]
		public void PaidPackGoesToTheUserOnlyOnceItsProductIsOwned()
		{
			var users = new LocalUserManager(new LocalUserStorage(files));
			var index = new PackIndexManager(files);
			// A pack with a ProductId is withheld until the user owns that product.
			index.AddToIndex(new PackInfo { PackId = "paid", ProductId = "pack_paid" });
			var updateUserPacks = new UpdateUserPacksUseCase(users, index, new AddUserPacksUseCase(users));

			updateUserPacks.HandlePackIndexChanged();
			bool beforePurchase = users.CurrentUser.PackIds.Contains("paid");
			users.AddProduct("pack_paid");
			updateUserPacks.HandleUserProductsChanged();

			Assert.False(beforePurchase);
			Assert.Contains("paid", users.CurrentUser.PackIds);
		}

		[Fact]
		public void UpdateReportsAnErrorWhenTheDownloaderHasNoIndex()
		{
			// The root points at a folder that does not exist, so the downloader finds no index
			// and only the error callback runs.
			Resources.Root = "/nonexistent";
			try
			{
				var users = new LocalUserManager(new LocalUserStorage(files));
				var index = new PackIndexManager(files);
				var packs = new PackMetadataManager(new PackMetadataStorage(files));
				var update = new UpdatePackIndexUseCase(index, new BundleResourcesPacksDownloader(), new SavePacksUseCase(packs, new CrosswordPuzzleStorage(files)), new UpdateUserPacksUseCase(users, index, new AddUserPacksUseCase(users)));
				var results = new List<string>();

				update.Update(newPacks => results.Add("success"), () => results.Add("error"));

				Assert.Equal(new[] { "error" }, results);
			}
			finally
			{
				// The root is restored in finally to the bundled Resources folder beside the test
				// binaries.
				Resources.Root = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
			}
		}

		[Fact]
		public void PackListsAreFilteredByCompletionAndSortedByProgress()
		{
			// Pack 8 is full but has wrong letters, so it is not completed.
			var packs = new List<IPackMetadata>
			{
				Pack(1, 0), Pack(2, 100, true), Pack(3, 40), Pack(4, 0), Pack(5, 90), Pack(6, 100, true), Pack(8, 100)
			};
			var paid = new List<IPackMetadata> { Pack(7, 0) };

			var uncompleted = new ListUncompletedPacksCommand(packs, paid).Do().Select(p => p.Number);
			var completed = new ListCompletedPacksCommand(packs).Do().Select(p => p.Number);

			// Uncompleted packs are ordered by fill progress, highest first (100, 90, 40, then the
			// two 0% packs as 4 and 1), and the paid pack 7 comes last; completed packs come as 6
			// then 2.
			Assert.Equal(new[] { 8, 5, 3, 4, 1, 7 }, uncompleted);
			Assert.Equal(new[] { 6, 2 }, completed);
		}

		private static IPackMetadata Pack(int number, int fillProgress, bool completed = false)
		{
			return new PackMetadata { PackId = "pack-" + number, Number = number, FillProgress = fillProgress, Completed = completed };
		}
	}
}
