/*
 * Event data carrying the metadata of the tapped puzzle, raised by the puzzle set widgets.
 */
using LorvoVan.CrosswordBase.Model.Metadata.API;
using System;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPuzzleSetEventArgs : EventArgs
	{
		public readonly ICrosswordPuzzleMetadata PuzzleMetadata;

		public UIPuzzleSetEventArgs (ICrosswordPuzzleMetadata puzzleMetadata) : base ()
		{
			this.PuzzleMetadata = puzzleMetadata;
		}
	}
}
