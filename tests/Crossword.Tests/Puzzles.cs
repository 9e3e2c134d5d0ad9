/*
 * Holds the 3x3 Pets puzzle in the game's tagged text format, and Stored wraps any such text in a
 * stored puzzle record for loaders and parsers.
 */
using LorvoVan.CrosswordBase.Model.Entities.Impl;

namespace Crossword.Tests
{
	/// <summary>Small puzzles in the game's text format.</summary>
	public static class Puzzles
	{
		/// <summary>
		/// The grid rows are CAT, A.O and BEE with the centre shaded; the across clues are for CAT
		/// and BEE, and the down clues for CAB and TOE.
		/// </summary>
		public const string Pets =
			"<ACROSS PUZZLE V2>\n<TITLE>\nPets\n<AUTHOR>\nTester\n<COPYRIGHT>\n2026\n<SIZE>\n3x3\n<GRID>\nCAT\nA.O\nBEE\n" +
			"<ACROSS>\nFeline pet\nBuzzing insect\n<DOWN>\nTaxi\nFoot digit\n";

		/// <summary>
		/// The number and title are fixed; only the id and the contents vary.
		/// </summary>
		public static CrosswordPuzzle Stored(string id, string contents)
		{
			return new CrosswordPuzzle { PuzzleId = id, Number = 1, Title = "Pets", Contents = contents };
		}
	}
}
