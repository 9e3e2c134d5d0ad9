/*
 * Turns line-based crossword text into an AcrossPuzzle. The constructor splits and trims the
 * lines, and Parse walks them with one shared cursor, checking each fixed section tag before
 * reading the value lines that follow it. The grid step builds the cells, finds across and down
 * runs of non-shaded cells, links each white cell to its entries, and numbers the entries in
 * reading order. The clue steps must run after the grid step, because they read one line per entry
 * from the lists it fills, in the same order.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.Impl;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.Impl;
using LorvoVan.CrosswordBase.Model.Entities.Impl;
using LorvoVan.CrosswordBase.Model.Parser.API;

namespace LorvoVan.CrosswordBase.Model.Parser.Impl
{
	public class AcrosPuzzleV2Parser : IAcrossPuzzleParser
	{
		#region Consts

		private const string sectionHeader = "<ACROSS PUZZLE V2>";
		private const string sectionTitle = "<TITLE>";
		private const string sectionAuthor = "<AUTHOR>";
		private const string sectionCopyright = "<COPYRIGHT>";
		private const string sectionSize = "<SIZE>";
		private const string sectionGrid = "<GRID>";
		private const string sectionAcross = "<ACROSS>";
		private const string sectionDown = "<DOWN>";

		private const string separatorSize = "x";

		/// <summary>
		/// Any grid character other than this one becomes a white cell holding that character as
		/// its letter.
		/// </summary>
		private const char shadedSquare = '.';

		#endregion

		#region Private nested types

		private enum PuzzleSection
		{
			Header, Title, Author, Copyright, Size, Grid, Across, Down
		}

		#endregion

		#region Fields

		/// <summary>
		/// Input lines after splitting on newline and trimming, so carriage returns and surrounding
		/// spaces are gone before tags are compared.
		/// </summary>
		private readonly string[] lines;

		private readonly AcrossPuzzle currentPuzzle;

		/// <summary>
		/// Shared cursor. ParseHeader sets it to 0 and every later step advances it before reading,
		/// so the Parse* methods only work in the order Parse calls them.
		/// </summary>
		private int currentLineNumber;

		// temporary lists containing all entries
		private IList<IAcrossEntry> acrossEntries;
		/// <summary>
		/// Both lists are created in ParseGrid and read by the clue steps, which match clue lines
		/// to entries by position.
		/// </summary>
		private IList<IDownEntry> downEntries;

		/// <summary>
		/// When true, each entry also gets its cells added to its Cells list; cells are linked to
		/// their parent entries either way.
		/// </summary>
		private bool populateCellsForEntries;

		#endregion

		#region Construction

		public AcrosPuzzleV2Parser(string puzzleData, string puzzleID, bool populateCellsForEntries = false)
		{
			// Null or empty data fails here; any other text is only checked later, against the
			// section tags.
			if (string.IsNullOrEmpty(puzzleData))
			{
				throw new ArgumentException("puzzleData");
			}

			this.currentPuzzle = new AcrossPuzzle(puzzleID);
			this.populateCellsForEntries = populateCellsForEntries;

			// Splits on the newline character; the Trim below also strips a trailing carriage
			// return, so CRLF input gives the same lines.
			string[] lines = puzzleData.Split("\n"[0]);
			this.lines = new string[lines.Length];

			for (int i = 0; i < lines.Length; i++)
			{
				this.lines[i] = lines[i].Trim();
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Each step leaves the cursor on the last line it read, so this call order is the file's
		/// section order. A wrong tag throws InvalidPuzzleSectionException, and a file that is too
		/// short throws IndexOutOfRangeException.
		/// </summary>
		public IAcrossPuzzle Parse()
		{
			ParseHeader();
			ParseTitle();
			ParseAuthor();
			ParseCopyright();
			ParseSize();
			ParseGrid();
			ParseAcrossClues();
			ParseDownClues();

			return currentPuzzle;
		}

		#endregion

		#region Private methods

		private void ParseHeader()
		{
			currentLineNumber = 0;

			ValidateSectionTag(sectionHeader, lines[currentLineNumber]);
		}

		private void ParseTitle()
		{
			currentLineNumber++;

			ValidateSectionTag(sectionTitle, lines[currentLineNumber]);

			currentLineNumber++;
			
			currentPuzzle.Title = lines[currentLineNumber];
		}

		private void ParseAuthor()
		{
			currentLineNumber++;
			
			ValidateSectionTag(sectionAuthor, lines[currentLineNumber]);

			currentLineNumber++;
			
			currentPuzzle.Author = lines[currentLineNumber];
		}

		private void ParseCopyright()
		{
			currentLineNumber++;
			
			ValidateSectionTag(sectionCopyright, lines[currentLineNumber]);

			currentLineNumber++;
			
			currentPuzzle.Copyright = lines[currentLineNumber];
		}

		/// <summary>
		/// Expects a line like "15x13": the number before 'x' is the column count and the one after
		/// is the row count. A line without 'x' throws IndexOutOfRangeException, and non-numeric
		/// parts throw FormatException.
		/// </summary>
		private void ParseSize()
		{
			currentLineNumber++;
			
			ValidateSectionTag(sectionSize, lines[currentLineNumber]);

			currentLineNumber++;
			
			string[] parts = lines[currentLineNumber].Split(separatorSize.ToCharArray()[0]);
			
			currentPuzzle.NumberOfColumns = int.Parse(parts[0]);
			currentPuzzle.NumberOfRows = int.Parse(parts[1]);
		}

		private void ParseGrid()
		{
			currentLineNumber++;

			ValidateSectionTag(sectionGrid, lines[currentLineNumber]);

			// get size params
			int numRows = currentPuzzle.NumberOfRows;
			int numColumns = currentPuzzle.NumberOfColumns;

			// init temp lists and arrays
			acrossEntries = new List<IAcrossEntry>();
			downEntries = new List<IDownEntry>();

			// Reads exactly NumberOfRows lines after the tag, advancing the cursor first each time
			// so it ends on the last grid row.
			string[] gridLines = new string[numRows];

			for (int i = 0; i < numRows; i++)
			{
				gridLines[i] = lines[currentLineNumber += 1];
			}

			char[,] charsArr = new char[numRows, numColumns];

			// parse puzzle grid
			for (int r = 0; r < numRows; r++)
			{
				for (int c = 0; c < numColumns; c++)
				{
					// Only the first NumberOfColumns characters of each row are used; a shorter
					// row throws IndexOutOfRangeException.
					charsArr[r, c] = gridLines[r][c];
				}
			}

			// parse and set puzzle entries
			char[,] charsArrTransposed = ArrayHelper.Transpose(charsArr);

			// init grid
			currentPuzzle.Grid = new Grid(numRows, numColumns);

			// set cells
			for (int r = 0; r < numRows; r++)
			{
				for (int c = 0; c < numColumns; c++)
				{
					char currentChar = charsArr[r, c];
					IGridCell cell;

					if (currentChar == shadedSquare)
					{
						cell = new ShadedSquareCell(r, c);
					}
					else
					{
						cell = new WhiteSquareCell(currentChar, r, c);
					}

					// Cells[r, c] mirrors charsArr[r, c], which is why later steps can index cells
					// with the same row and column.
					currentPuzzle.Grid.Cells[r, c] = cell;
				}
			}

			// search across entries
			for (int i = 0; i < charsArr.GetLength(0); i++)
			{
				// Takes the whole row from column 0 and scans it for runs of non-shaded characters
				// bounded by the row edges or by '.'.
				char[] rowWordArr = ArrayHelper.GetElementsInRow(i, 0, charsArr);
				string rowWord = new string(rowWordArr);

				int startIndex = -1;
				int endIndex = -1;

				for (int j = 0; j < rowWordArr.Length; j++)
				{
					char currChar = rowWordArr[j];
					bool isValidChar = currChar != shadedSquare;

					if (!isValidChar)
					{
						continue;
					}

					bool startsLine = j == 0 || rowWordArr[j - 1] == shadedSquare;

					// A run's first cell only records the start and skips the end check, so a
					// one-letter run never becomes an entry; its startIndex is overwritten by the
					// next run's start.
					if (startsLine)
					{
						startIndex = j;
						continue;
					}

					bool endsLine = j == rowWordArr.Length - 1 || rowWordArr[j + 1] == shadedSquare;

					if (endsLine)
					{
						endIndex = j;
					}

					bool isValidWord = startIndex != -1 && endIndex != -1;

					if (!isValidWord)
					{
						continue;
					}

					// Example: row "CAT.DO" gives start 0 and end 2 for "CAT", then 4 and 5 for
					// "DO", each entry placed at (row i, startIndex).
					string word = rowWord.Substring(startIndex, endIndex - startIndex + 1);

					AcrossEntry acrossEntry = new AcrossEntry(i, startIndex)
					{
						Answer = word
					};

					for (int k = startIndex; k <= endIndex; k++)
					{
						// Every cell in the run is non-shaded, so it was built as a
						// WhiteSquareCell and the cast yields a cell.
						WhiteSquareCell whiteSquareCell = currentPuzzle.Grid.Cells[i, k] as WhiteSquareCell;
						whiteSquareCell.ParentAcrossEntry = acrossEntry;

						if (populateCellsForEntries)
						{
							acrossEntry.Cells.Add(whiteSquareCell);
						}
					}

					// Across entries are added row by row, left to right, which is the order the
					// across clue lines must follow.
					acrossEntries.Add(acrossEntry);

					// Reset so that the next run needs both a new start and a new end.
					startIndex = endIndex = -1;
				}
			}

			// search down entries
			for (int colIdx = 0; colIdx < charsArrTransposed.GetLength(1); colIdx++)
			{
				// The transposed array is [columns, rows], so colIdx walks grid rows and rowIdx
				// walks grid columns. Each pass looks at column rowIdx from row colIdx down to the
				// bottom.
				for (int rowIdx = 0; rowIdx < charsArrTransposed.GetLength(0); rowIdx++)
				{
					bool shouldCancelLoop = false;

					// GetElementsInRow on the transposed array returns grid column rowIdx starting
					// at grid row colIdx, so slice index i is grid row colIdx + i.
					char[] columnWordArr = ArrayHelper.GetElementsInRow(rowIdx, colIdx, charsArrTransposed);
					string columnWord = new string(columnWordArr);

					int startIndex = -1;
					int endIndex = -1;

					for (int i = 0; i < columnWordArr.Length; i++)
					{
						if(shouldCancelLoop)
						{
							break;
						}

						WhiteSquareCell currentCell = currentPuzzle.Grid.Cells[colIdx + i, rowIdx] as WhiteSquareCell;

						// A cell already owned by a down entry means this slice starts inside a
						// run found from a higher row. Stopping here keeps that run's tail, such
						// as "CD" of "BCD", from becoming a second entry.
						if(currentCell != null && currentCell.ParentDownEntry != null)
						{
							shouldCancelLoop = true;
							break;
						}

						char currChar = columnWordArr[i];
						bool isValidChar = currChar != shadedSquare;

						if (!isValidChar)
						{
							continue;
						}

						bool startsLine = i == 0 || columnWordArr[i - 1] == shadedSquare;

						if (startsLine)
						{
							// Only a run that begins at the slice's first cell is taken. A run
							// that starts further down is left for the pass whose colIdx is that
							// run's top row.
							if(i == 0)
							{
								startIndex = i;
							}
							else
							{
								shouldCancelLoop = true;
								break;
							}

							continue;
						}

						bool endsLine = i == columnWordArr.Length - 1 || columnWordArr[i + 1] == shadedSquare;

						if (endsLine)
						{
							endIndex = i;
						}

						bool isValidWord = startIndex != -1 && endIndex != -1;

						if (!isValidWord)
						{
							continue;
						}

						string word = columnWord.Substring(startIndex, endIndex - startIndex + 1);

						int column = rowIdx;
						// Example: colIdx 3 with a run at slice indices 0..1 in column 5 gives a
						// DownEntry starting at row 3, column 5, covering rows 3 and 4.
						int startRow = colIdx + startIndex;

						int endRow = colIdx + endIndex;

						DownEntry downEntry = new DownEntry(startRow, column)
						{
							Answer = word
						};

						for (int k = startRow; k <= endRow; k++)
						{
							WhiteSquareCell whiteSquareCell = currentPuzzle.Grid.Cells[k, rowIdx] as WhiteSquareCell;

							whiteSquareCell.ParentDownEntry = downEntry;

							if(populateCellsForEntries)
							{
								downEntry.Cells.Add(whiteSquareCell);
							}
						}

						// Down entries are appended in order of their top cell, row by row and
						// then left to right, which is the order the down clue lines must follow.
						downEntries.Add(downEntry);

						startIndex = endIndex = -1;
					}

				}
			}

			// iterate through all ICells and reference numbers
			int currentNumber = 1;

			// Numbers go to start cells in reading order, using the StartsAcrossEntry and
			// StartsDownEntry flags. A cell that starts both an across and a down entry gives both
			// the same number, such as 1-Across and 1-Down, and the counter advances only once.
			for (int r = 0; r < numRows; r++)
			{
				for (int c = 0; c < numColumns; c++)
				{
					IGridCell gridCell = currentPuzzle.Grid.Cells[r, c];
					WhiteSquareCell whiteSquareCell = gridCell as WhiteSquareCell;

					if (whiteSquareCell == null)
					{
						continue;
					}

					if (whiteSquareCell.StartsAcrossEntry || whiteSquareCell.StartsDownEntry)
					{
						if (whiteSquareCell.StartsAcrossEntry)
						{
							Entry entry = (Entry)whiteSquareCell.ParentAcrossEntry;
							entry.Number = currentNumber;
						}

						if (whiteSquareCell.StartsDownEntry)
						{
							Entry entry = (Entry)whiteSquareCell.ParentDownEntry;
							entry.Number = currentNumber;
						}

						currentNumber++;
					}
				}
			}
			
			// The puzzle keeps these list instances, so the clue text later set on their entries
			// appears in the puzzle.
			currentPuzzle.AcrossEntries = acrossEntries;
			currentPuzzle.DownEntries = downEntries;
		}

		private void ParseAcrossClues()
		{
			currentLineNumber++;
			
			ValidateSectionTag(sectionAcross, lines[currentLineNumber]);
			
			// Reads one line per across entry in list order and skips no blank lines; fewer lines
			// than entries throws IndexOutOfRangeException.
			for (int i = 0; i < this.acrossEntries.Count; i++)
			{
				AcrossEntry entry = (AcrossEntry)this.acrossEntries[i];
				
				entry.Clue = lines[currentLineNumber += 1];
			}
		}

		private void ParseDownClues()
		{
			currentLineNumber++;
			
			ValidateSectionTag(sectionDown, lines[currentLineNumber]);
			
			// Same scheme for the down clues, starting on the line after the DOWN tag that follows
			// the last across clue.
			for (int i = 0; i < this.downEntries.Count; i++)
			{
				DownEntry entry = (DownEntry)this.downEntries[i];
				
				entry.Clue = lines[currentLineNumber += 1];
			}
		}

		private void ValidateSectionTag(string sectionName, string line)
		{
			// An exact, case-sensitive ordinal comparison against the already trimmed line.
			if (!string.Equals(sectionName, line))
			{
				throw new InvalidPuzzleSectionException(string.Format("Tag '{0}' not found.", sectionName));
			}
		}

		#endregion
	}

	/// <summary>
	/// Thrown by ValidateSectionTag when an expected tag line does not match; the message names the
	/// expected tag.
	/// </summary>
	public class InvalidPuzzleSectionException : Exception
	{
		public InvalidPuzzleSectionException(string message) : base(message)
		{

		}
	}
}
