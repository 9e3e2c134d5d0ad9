/*
 * Event data carrying the metadata of the puzzle whose game was started or completed.
 */
using System;

using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Statistics.API
{
	public class CrosswordGameStatisticsEventArgs : EventArgs
	{
		public readonly ICrosswordPuzzleMetadata PuzzleMetadata;

		public CrosswordGameStatisticsEventArgs(ICrosswordPuzzleMetadata puzzleMetadata)
		{
			PuzzleMetadata = puzzleMetadata;
		}
	}
}
