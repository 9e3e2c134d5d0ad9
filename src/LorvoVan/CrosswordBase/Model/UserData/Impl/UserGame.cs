/*
 * Holds one user's progress on one puzzle: the puzzle state, current selection and orientation,
 * error count, score and elapsed time. The completion percentage is computed on demand from the
 * puzzle's cells rather than stored.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
namespace LorvoVan.CrosswordBase.Model.UserData.Impl
{
	/// <summary>
	/// Default implementation of IUserGame.
	/// </summary>
	public class UserGame : IUserGame, IScorableGame, ITimedGame
	{
		private EntryOrientation _currentOrientation;
		private Position _currentSelectionPosition;
		private int _cellErrorsCount;
		
		
		/// <summary>
		/// The user ID and puzzle are fixed here; the other state is set afterwards through
		/// properties, as both the manager and the serializer do.
		/// </summary>
		public UserGame(string userID, IUserPuzzle puzzle)
		{
			this.UserID = userID;
			this.Puzzle = puzzle;
		}
		
		
		
		#region Interface implementations
		
		public string UserID { get; private set; }
		public IUserPuzzle Puzzle { get; private set; }
		public EntryOrientation CurrentOrientation
		{
			get
			{
				return _currentOrientation;
			}
			
			set
			{
				if (value != _currentOrientation)
				{
					_currentOrientation = value;
				}
			}
		}
		
		public Position CurrentSelectionPosition
		{
			get
			{
				return _currentSelectionPosition;
			}
			
			set
			{
				if (!object.Equals(value, _currentSelectionPosition))
				{
					_currentSelectionPosition = value;
				}
			}
		}
		public int CellErrorsCount
		{
			get 
			{
				return _cellErrorsCount;
			}
			set 
			{ 
				if (value != _cellErrorsCount)
				{
					_cellErrorsCount = value;
				}
			}
		}
		

		/// <summary>
		/// Counts white cells and the ones whose letter is not a space, then truncates the ratio to
		/// a whole percent. Example: 1 filled of 30 gives 3; 1 filled of 200 gives 0.5, which
		/// truncates to 0 and is then raised to 1, so any progress shows as at least 1.
		/// </summary>
		public int FillProgress
		{
			get
			{
				int totalCells = 0;
				int filledCells = 0;
				int rows = Puzzle.Cells.GetLength(0);
				int columns = Puzzle.Cells.GetLength(1);
				
				for (int r = 0; r < rows; r++)
				{
					for (int c = 0; c < columns; c++)
					{
						IUserWhiteSquareCell userCell = Puzzle.Cells[r, c] as IUserWhiteSquareCell;
						if (userCell != null)
						{
							totalCells++;
							if (userCell.Letter != ' ')
							{
								filledCells++;
							}
						}
					}
				}
				
				int fillProgress = (int)((float)filledCells / (float)totalCells * 100F);
				if (fillProgress == 0 && filledCells > 0)
				{
					fillProgress = 1;
				}
				return fillProgress;
			}
		}
		
		
		public int Score { get; set; }
		
		public int TotalMilliseconds { get; set; }
		
		#endregion
		
		#region Overrides
		
		/// <summary>
		/// Includes FillProgress, so every call rescans the whole grid.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[UserGame: UserID={0}, Puzzle={1}, CurrentOrientation={2}, CurrentSelectionPosition={3}, CellErrorsCount={4}, FillProgress={5}, Score={6}, TotalMilliseconds={7}]", UserID, Puzzle, CurrentOrientation, CurrentSelectionPosition, CellErrorsCount, FillProgress, Score, TotalMilliseconds);
		}

		#endregion
	}
}
