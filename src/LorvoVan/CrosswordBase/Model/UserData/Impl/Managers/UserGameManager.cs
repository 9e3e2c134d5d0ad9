using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Storage;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API.Managers;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Storage;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Managers
{
	/// <summary>
	/// Default implementation of a manager to deal with user puzzles.
	/// </summary>
	public class UserGameManager : IUserGameManager
	{
		/// <summary>
		/// Gets the User game storage.
		/// </summary>
		private readonly IUserGameStorage userGameStorage;
		
		
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UserGameManager"/> class.
		/// </summary>
		/// <param name="userGameStorage">The storage used to load, save and delete user games.</param>
		public UserGameManager(IUserGameStorage userGameStorage)
		{
			if (userGameStorage == null)
				throw new ArgumentNullException("userGameStorage");
			this.userGameStorage = userGameStorage;
		}

		
		


		/// <summary>
		/// Returns the stored game when one exists; otherwise builds a fresh, unsaved game, so a
		/// missing file never yields null here.
		/// </summary>
		public IUserGame LoadUserGame(string userID, IAcrossPuzzle srcPuzzle)
		{
			// The stored game is keyed by the puzzle ID, so a game saved under another user or
			// puzzle is never returned.
			IUserGame userGame = userGameStorage.LoadUserGame(userID, srcPuzzle.ID);
			if (userGame == null)
			{
				userGame = MakeDefaultUserGame(userID, srcPuzzle);
			}
			return userGame;
		}
		
		
		
		public void SaveUserGame(IUserGame userGame)
		{
			userGameStorage.SaveUserGame(userGame);
		}
		
		
		
		public void DeleteUserGame(string userID, string puzzleID)
		{
			userGameStorage.DeleteUserGame(userID, puzzleID);
		}
		
		
		
		#region Private API
		
		/// <summary>
		/// A new game starts with an empty grid, no entry fill counts, the first open square
		/// selected and across orientation.
		/// </summary>
		private IUserGame MakeDefaultUserGame(string userID, IAcrossPuzzle srcPuzzle)
		{
			return new UserGame(userID, MakeDefaultUserPuzzle(srcPuzzle))
			{
				CurrentSelectionPosition = MakeDefaultSelectionPosition(srcPuzzle),
				CurrentOrientation = EntryOrientation.Across
			};
		}

		/// <summary>
		/// Makes the selection position. Do not use UserGame.CurrentSelectionPosition.
		/// </summary>
		/// <returns>The selection position.</returns>
		private Position MakeDefaultSelectionPosition(IAcrossPuzzle srcPuzzle)
		{
			// Scans row by row, left to right, so the selection is the top-most, then left-most
			// white square.
			for (int i = 0; i < srcPuzzle.NumberOfRows; i++)
			{
				for (int j = 0; j < srcPuzzle.NumberOfColumns; j++)
				{
					if (srcPuzzle.Grid.Cells[i, j] is IWhiteSquareCell)
						return new Position(i, j);
				}
			}
			// Null only when the grid has no white square; the serializer's position formatting
			// cannot take a null selection.
			return null;
		}
		
		/// <summary>
		/// Make a new user puzzle from a source Across puzzle.
		/// </summary>
		/// <returns>The user puzzle.</returns>
		/// <param name="srcPuzzle">Source puzzle.</param>
		private IUserPuzzle MakeDefaultUserPuzzle(IAcrossPuzzle srcPuzzle)
		{
			// Shaded squares are copied as shaded; every other cell becomes an empty, unrevealed
			// white square.
			IUserCell[,] userCells = UserPuzzle.MakeEmptyUserCells(srcPuzzle.Grid.Cells);
			IDictionary<int, IUserEntry> acrossEntries = new Dictionary<int, IUserEntry>();
			IDictionary<int, IUserEntry> downEntries = new Dictionary<int, IUserEntry>();
			// Entry dictionaries start empty; entries appear only once a fill count is recorded.
			return new UserPuzzle(srcPuzzle.ID.ToString(), userCells, acrossEntries, downEntries);
		}
		
		#endregion
	}
}
