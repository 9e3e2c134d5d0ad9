/*
 * Converts a user game to a JSON string and back. Serialize puts the scalar fields into a
 * hashtable, flattens the grid into two parallel comma-separated strings (letters and per-cell
 * metadata, row-major), and lists per-entry fill counts under across and down. Deserialize reads
 * the same keys and rebuilds the cells through UserPuzzle.MakePopulatedUserCells, so both
 * directions must agree on key names and row-major order. Grid metadata and entry metadata may be
 * missing on load; cells then default to unrevealed and the entry dictionaries stay empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API.Metadata;
using LorvoVan.CrosswordBase.Model.UserData.API.Serialization;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Metadata;
using Brametor.Common.Vendor.JSON;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Serialization
{
	public class UserGameJSONSerializer : IUserGameSerializer
	{
		#region JSON-related constants
		
		/// <summary>
		/// Key names are part of the stored format, so renaming one changes what existing saved
		/// text must contain.
		/// </summary>
		private const string JSONFieldUserID = "user_id";
		private const string JSONFieldPuzzleID = "puzzle_id";
		private const string JSONFieldOrientation = "orientation";
		private const string JSONFieldCellErrorsCount = "cell_errors_count";
		private const string JSONFieldSelectionPosition = "selection_position";
		private const string JSONFieldScore = "score";
		private const string JSONFieldTotalMilliseconds = "total_milliseconds";

		private const string JSONFieldGridRows = "grid_rows";
		private const string JSONFieldGridColumns = "grid_columns";
		private const string JSONFieldGridData = "grid_data";
		private const string JSONFieldGridMetadata = "grid_metadata";

		/// <summary>
		/// Entry progress sits under one key, split by orientation; each item is a small object
		/// holding an entry number and a fill count.
		/// </summary>
		private const string JSONFieldEntryMeta = "entry_metadatas";
		private const string JSONFieldEntryMetaAcross = "across";
		private const string JSONFieldEntryMetaDown = "down";
		private const string JSONFieldEntryMetaNumber = "n";
		private const string JSONFieldEntryMetaFillCount = "fc";
		
		/// <summary>
		/// Per-cell metadata token for a revealed letter; unrevealed white cells and shaded cells
		/// write an empty string instead.
		/// </summary>
		private const string MetadataLetterRevealed = "R";
		
		private const int BoolValueFalse = 0;
		private const int BoolValueTrue = 1;
		
		#endregion
		
		
		
		public UserGameJSONSerializer()
		{
		}
		
		
		
		#region Interface implementations
		
		public string Serialize(IUserGame userGame)
		{
			if (userGame == null)
				throw new ArgumentNullException("userGame");

			Hashtable hashtable = new Hashtable();
			hashtable.Add(JSONFieldUserID, userGame.UserID);
			hashtable.Add(JSONFieldPuzzleID, userGame.Puzzle.PuzzleID);
			hashtable.Add(JSONFieldOrientation, FromEntryOrientation(userGame.CurrentOrientation));
			hashtable.Add(JSONFieldCellErrorsCount, userGame.CellErrorsCount);
			hashtable.Add(JSONFieldSelectionPosition, FromPosition(userGame.CurrentSelectionPosition));
			hashtable.Add(JSONFieldScore, userGame.Score);
			hashtable.Add(JSONFieldTotalMilliseconds, userGame.TotalMilliseconds);

			// Grid dimensions are stored explicitly because the flattened grid strings carry no
			// row breaks.
			hashtable.Add(JSONFieldGridRows, userGame.Puzzle.Cells.GetLength(0));
			hashtable.Add(JSONFieldGridColumns, userGame.Puzzle.Cells.GetLength(1));
			string gridData;
			string gridMetadata;
			FromGrid(userGame.Puzzle.Cells, out gridData, out gridMetadata);
			hashtable.Add(JSONFieldGridData, gridData);
			hashtable.Add(JSONFieldGridMetadata, gridMetadata);

			// Only entries with a positive fill count are written; see SerializeEntryMetadatas.
			Hashtable metaHashtable = new Hashtable();
			metaHashtable[JSONFieldEntryMetaAcross] = SerializeEntryMetadatas(userGame.Puzzle.AcrossEntries);
			metaHashtable[JSONFieldEntryMetaDown] = SerializeEntryMetadatas(userGame.Puzzle.DownEntries);
			hashtable.Add(JSONFieldEntryMeta, metaHashtable);

			return JSON.JsonEncode(hashtable);
		}
		
		
		
		public IUserGame Deserialize(string gameData)
		{
			if (gameData == null)
				throw new ArgumentNullException("gameData");

			// If decoding yields null, the method returns null instead of building a game.
			Hashtable userGameHashtable = (Hashtable)JSON.JsonDecode(gameData);
			if (userGameHashtable != null)
			{
				string puzzleID = (string)userGameHashtable[JSONFieldPuzzleID];
				string userID = (string)userGameHashtable[JSONFieldUserID];
				// Orientation is stored as the enum's integer value, so reordering
				// EntryOrientation would change what saved numbers mean.
				EntryOrientation currentOrientation = ToEntryOrientation((int)userGameHashtable[JSONFieldOrientation]);
				int cellErrorsCount = (int)userGameHashtable[JSONFieldCellErrorsCount];
				// Selection is stored as a "row,column" string and parsed by ToPosition.
				Position currentSelectionPosition = ToPosition((string)userGameHashtable[JSONFieldSelectionPosition]);
				int score = (int)userGameHashtable[JSONFieldScore];
				int totalMilliseconds = (int)userGameHashtable[JSONFieldTotalMilliseconds];

				int rows = (int)userGameHashtable[JSONFieldGridRows];
				int columns = (int)userGameHashtable[JSONFieldGridColumns];
				IUserCell[,] cells = ToGrid((string)userGameHashtable[JSONFieldGridData], (string)userGameHashtable[JSONFieldGridMetadata],
										   rows, columns);

				Dictionary<int, IUserEntry> acrossEntries = new Dictionary<int, IUserEntry>();
				Dictionary<int, IUserEntry> downEntries = new Dictionary<int, IUserEntry>();
				
				// Entry metadata is optional; without it both entry dictionaries stay empty.
				if (userGameHashtable.ContainsKey(JSONFieldEntryMeta))
				{
					Hashtable metaHashtable = (Hashtable)userGameHashtable[JSONFieldEntryMeta];

					ArrayList acrossMetadatas = (ArrayList)metaHashtable[JSONFieldEntryMetaAcross];
					DeserializeEntryMetadatas(EntryOrientation.Across, acrossMetadatas, acrossEntries);

					ArrayList downMetadatas = (ArrayList)metaHashtable[JSONFieldEntryMetaDown];
					DeserializeEntryMetadatas(EntryOrientation.Down, downMetadatas, downEntries);
				}

				UserPuzzle userPuzzle = new UserPuzzle(puzzleID, cells, acrossEntries, downEntries);
				// Cells and entries go into the puzzle, and the remaining state is restored
				// through settable properties.
				return new UserGame(userID, userPuzzle)
				{
					CurrentOrientation = currentOrientation,
					CellErrorsCount = cellErrorsCount,
					CurrentSelectionPosition = currentSelectionPosition,
					Score = score,
					TotalMilliseconds = totalMilliseconds
				};
			}
			return null;
		}
		
		#endregion
		
		#region Position & orientation conversions
		
		private string FromPosition(Position pos)
		{
			// Example: row 3, column 5 becomes "3,5".
			return string.Format("{0},{1}", pos.Row, pos.Column);
		}
		
		
		private Position ToPosition(string pos)
		{
			try
			{
				// Malformed input, such as a missing comma or a non-numeric part, is logged
				// through Unity and replaced by position (0,0), so one bad field does not fail the
				// whole load.
				string[] parts = pos.Split(new char[] { ',' });
				return new Position(int.Parse(parts[0]), int.Parse(parts[1]));
			}
			catch(Exception ex)
			{
				Debug.LogException(ex);
				return new Position(0, 0);
			}
		}
		
		
		private int FromEntryOrientation(EntryOrientation orientation)
		{
			return (int)orientation;
		}
		
		
		private EntryOrientation ToEntryOrientation(int orientation)
		{
			return (EntryOrientation)orientation;
		}
		
		
		/// <summary>
		/// Walks the cells row by row, emitting one letter per cell ('.' for any non-white cell)
		/// and a parallel metadata token. Example: a 2x2 grid of 'A', shaded, empty white, revealed
		/// 'B' gives gridData "A,., ,B" and metaData ",,,R".
		/// </summary>
		private void FromGrid(IUserCell[,] cells, out string gridData, out string metaData)
		{
			int rows = cells.GetLength(0);
			int columns = cells.GetLength(1);
			IList<char> arrayData = new List<char>(rows * columns);
			IList<string> metadataArray = new List<string>(arrayData.Count);
			
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					string cellMetadata = string.Empty;
					IUserWhiteSquareCell userWhiteSquareCell = cells[r, c] as IUserWhiteSquareCell;
					if (userWhiteSquareCell != null)
					{
						arrayData.Add(userWhiteSquareCell.Letter);
						if (userWhiteSquareCell.Revealed)
						{
							cellMetadata = MetadataLetterRevealed;
						}
					}
					else
					{
						arrayData.Add('.');
					}
					metadataArray.Add(cellMetadata);
				}
			}
			
			gridData = string.Join(",", arrayData.Select(c => c.ToString()).ToArray());
			metaData = string.Join(",", metadataArray.ToArray());
		}
		
		
		
		private IUserCell[,] ToGrid(string gridData, string metadata, int numRows, int numColumns)
		{
			// Each comma-separated piece contributes its first character, so an empty white cell
			// written as a space comes back as a space.
			List<char> charData = gridData.Split(new char[] { ',' }).Select(s => s[0]).ToList();
			// Metadata is assumed to be the same size as the grid
			List<IUserWhiteSquareCellMetadata> cellMetadata = new List<IUserWhiteSquareCellMetadata>(charData.Count);

			// Without grid metadata, every cell gets one unrevealed item, so both lists keep the
			// equal length that MakePopulatedUserCells checks.
			if (metadata != null)
			{
				List<string> metadataData = metadata.Split(new char[] { ',' }).ToList();
				foreach (string cellMd in metadataData)
				{
					// Any token other than the revealed marker, including the empty string, means
					// not revealed.
					bool revealed = string.Equals(cellMd, MetadataLetterRevealed);
					cellMetadata.Add(new UserWhiteSquareCellMetadata(revealed));
				}
			}
			else
			{
				for (int i = 0; i < charData.Count; i++)
				{
					cellMetadata.Add(new UserWhiteSquareCellMetadata(false));
				}
			}
			return UserPuzzle.MakePopulatedUserCells(charData, cellMetadata, numRows, numColumns);
		}
		
		#endregion

		#region Helpers

		/// <summary>
		/// Entries with a zero fill count are dropped, so the output holds only entries with
		/// progress. The number written is the entry's Number, not its dictionary key.
		/// </summary>
		private ArrayList SerializeEntryMetadatas(IDictionary<int, IUserEntry> entries)
		{
			ArrayList entriesSerialized = new ArrayList(entries.Count);
			foreach (KeyValuePair<int, IUserEntry> entry in entries)
			{
				int fillCount = entry.Value.FillCount;
				if (fillCount > 0)
				{
					Hashtable entrySerialized = new Hashtable();
					entrySerialized[JSONFieldEntryMetaNumber] = entry.Value.Number;
					entrySerialized[JSONFieldEntryMetaFillCount] = fillCount;
					entriesSerialized.Add(entrySerialized);
				}
			}
			return entriesSerialized;
		}

		private void DeserializeEntryMetadatas(EntryOrientation orientation, ArrayList entryMetadatas,
											   Dictionary<int, IUserEntry> entries)
		{
			// Each item becomes a new UserEntry keyed by its number; if a number repeats, the last
			// item wins.
			foreach (Hashtable entryDic in entryMetadatas)
			{
				UserEntry userEntry = new UserEntry();
				userEntry.Orientation = orientation;
				userEntry.Number = (int)entryDic[JSONFieldEntryMetaNumber];
				userEntry.FillCount = (int)entryDic[JSONFieldEntryMetaFillCount];
				entries[userEntry.Number] = userEntry;
			}
		}

		#endregion
	}
}
