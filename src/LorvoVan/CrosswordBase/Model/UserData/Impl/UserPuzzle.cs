/*
 * Represents the mutable grid of a puzzle being solved, plus per-entry progress keyed by entry
 * number for across and down. Two factories build the cell grid: MakeEmptyUserCells uses a source
 * puzzle's grid for a new game, and MakePopulatedUserCells uses flattened letter and metadata
 * lists when a saved game is loaded. In both, a shaded square becomes UserShadedSquareCell and
 * anything else becomes a UserWhiteSquareCell, with a space standing for an empty letter.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Metadata;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;
using LorvoVan.CrosswordBase.Model.Entities.Cells.Impl;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl
{
	/// <summary>
	/// An instance of an Across puzzle which is getting solved.<br/>
	/// Comprised of an immutable part (provided at hand) and a mutable part (initially empty,
	/// progressively filled with user solutions).
	/// </summary>
	public class UserPuzzle : IUserPuzzle
	{
		public UserPuzzle(string puzzleID, IUserCell[,] cells,
			IDictionary<int, IUserEntry> acrossEntries, IDictionary<int, IUserEntry> downEntries)
		{
			this.PuzzleID = puzzleID;
			this.Cells = cells;
			AcrossEntries = acrossEntries;
			DownEntries = downEntries;
		}
		
		public IUserCell[,] Cells { get; private set; }
		public IDictionary<int, IUserEntry> AcrossEntries { get; private set; }
		public IDictionary<int, IUserEntry> DownEntries { get; private set; }
		public string PuzzleID { get; private set; }

		/// <summary>
		/// Only IShadedSquareCell maps to a shaded cell; every other source cell type becomes a
		/// white cell that is empty and unrevealed.
		/// </summary>
		public static IUserCell[,] MakeEmptyUserCells(IGridCell[,] sourceGridCells)
		{
			int rows = sourceGridCells.GetLength(0);
			int columns = sourceGridCells.GetLength(1);
			IUserCell[,] userCells = new IUserCell[rows, columns];
			
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					if (sourceGridCells[r, c] is IShadedSquareCell)
					{
						userCells[r, c] = new UserShadedSquareCell();
					}
					else
					{
						userCells[r, c] = new UserWhiteSquareCell(' ', false);
					}
				}
			}
			return userCells;
		}

		public static IUserCell[,] MakePopulatedUserCells(List<char> sourceGridChars, List<IUserWhiteSquareCellMetadata> sourceGridMetadata,
													int numRows, int numColumns)
		{
			// Both lists must hold exactly one item per cell; otherwise an ArgumentException is
			// thrown before any cell is built.
			if (sourceGridChars.Count != (numRows * numColumns))
				throw new ArgumentException("Invalid 'sourceGridChars': " + sourceGridChars);

			if (sourceGridChars.Count != sourceGridMetadata.Count)
				throw new ArgumentException("Invalid 'sourceGridChars' and 'sourceGridMetadata' sizes.");

			IUserCell[,] userCells = new IUserCell[numRows, numColumns];

			int pos = 0;
			// The lists are read row-major, so in a 2x3 grid index 4 is row 1, column 1. A '.'
			// means shaded, and that cell's metadata is ignored.
			for (int r = 0; r < numRows; r++)
			{
				for (int c = 0; c < numColumns; c++)
				{
					char cellChar = sourceGridChars[pos];
					if (cellChar == '.')
					{
						userCells[r, c] = new UserShadedSquareCell();
					}
					else
					{
						IUserWhiteSquareCellMetadata cellMetadata = sourceGridMetadata[pos];
						bool revealed = cellMetadata.Revealed;
						userCells[r, c] = new UserWhiteSquareCell(cellChar, revealed);
					}
					pos++;
				}
			}

			return userCells;
		}
		
		#region Overrides
		
		/// <summary>
		/// Renders letters with '.' for non-white cells and formats them through ArrayHelper.
		/// </summary>
		public override string ToString ()
		{
			int rows = Cells.GetLength(0);
			int columns = Cells.GetLength(1);
			char[,] letters = new char[rows, columns];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					IUserWhiteSquareCell userWhite = Cells[r, c] as IUserWhiteSquareCell;
					if (userWhite != null)
					{
						letters[r, c] = userWhite.Letter;
					}
					else
					{
						letters[r, c] = '.';
					}
				}
			}
			
			return string.Format ("[UserPuzzle: cells=\n{0}\n]", Parser.Impl.ArrayHelper.ToString(letters));
		}
		
		#endregion
	}
}
