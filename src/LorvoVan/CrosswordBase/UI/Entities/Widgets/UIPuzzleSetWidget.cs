/*
 * Shows one page of puzzle thumbnails. The container base creates one UIPuzzleThumbnail per stored
 * puzzle through ItemCount and InitThumbnail. Taps on unlocked thumbnails come back here and are
 * raised as TappedPuzzle with that puzzle's metadata.
 */
using LorvoVan.CrosswordBase.Model.Metadata.API;
using System;
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPuzzleSetWidget : UIThumbnailContainerWidget<UIPuzzleThumbnail>
	{
		private IList<ICrosswordPuzzleMetadata> puzzleMetadatas;

		public UIPuzzleSetWidget () : base ()
		{
		}

		public void Init (UIWidget parentWidget, UIThumbnailContainerSetup setup, IList<ICrosswordPuzzleMetadata> puzzleMetadatas)
		{
			if (puzzleMetadatas == null) {
				throw new ArgumentNullException ("puzzleMetadatas");
			}

			this.puzzleMetadatas = puzzleMetadatas;
			this.Init (parentWidget, setup);
		}

		public event EventHandler<UIPuzzleSetEventArgs> TappedPuzzle;

		protected virtual void OnTappedPuzzle (UIPuzzleSetEventArgs e)
		{
			var tappedPuzzleHandler = TappedPuzzle;
			if (tappedPuzzleHandler != null) {
				tappedPuzzleHandler (this, e);
			}
		}


		protected override int ItemCount { get { return this.puzzleMetadatas.Count; } }

		/// <summary>
		/// The index runs from 0 to ItemCount minus 1, matching positions in the stored list.
		/// </summary>
		protected override void InitThumbnail (UIPuzzleThumbnail thumb, int index)
		{
			var puzzleMetadata = this.puzzleMetadatas [index];
			thumb.Init (puzzleMetadata);
		}

		protected override void HandleThumbnailTapped (UIPuzzleThumbnail thumb, EventArgs e)
		{
			// The sender's own metadata is reported, so no index lookup is needed.
			this.OnTappedPuzzle (new UIPuzzleSetEventArgs (thumb.PuzzleMetadata));
		}
	}
}
