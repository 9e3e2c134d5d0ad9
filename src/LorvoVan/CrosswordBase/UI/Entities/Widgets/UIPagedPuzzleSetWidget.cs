/*
 * Splits a puzzle list into scrollable pages of five-row puzzle grids and opens on the page that
 * holds a chosen puzzle. CreatePages builds the pages from consecutive slices and wires each
 * page's TappedPuzzle to this widget's event. It also records the focused page index, which the
 * paged scroll base reads through FocusedPageIndex right after CreatePages returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPagedPuzzleSetWidget : UIPagedScrollWidget<UIPuzzleSetWidget>
	{
		/// <summary>
		/// This is only meaningful once CreatePages has run; before that it is 0.
		/// </summary>
		private int _focusedPageIndex;
		private IList<ICrosswordPuzzleMetadata> puzzleMetadatas;
		private string focusedPuzzleId;

		public GameObject UIPuzzleThumbnailPrefab;
		public GameObject UIPuzzleSetPrefab;

		public UIPagedPuzzleSetWidget () : base ()
		{
		}

		public void Init (UIWidget parentWidget, IList<ICrosswordPuzzleMetadata> puzzleMetadatas, string focusedPuzzleId = null)
		{
			if (puzzleMetadatas == null) {
				throw new ArgumentNullException ("puzzleMetadatas");
			}

			this.puzzleMetadatas = puzzleMetadatas;
			// A null or empty id means no focus, so the first page is shown.
			this.focusedPuzzleId = focusedPuzzleId;
			this.Init (parentWidget);
		}

		public event EventHandler<UIPuzzleSetEventArgs> TappedPuzzle;

		protected virtual void OnTappedPuzzle (UIPuzzleSetEventArgs e)
		{
			var tappedPuzzleHandler = TappedPuzzle;
			if (tappedPuzzleHandler != null) {
				tappedPuzzleHandler (this, e);
			}
		}

		protected override IList<UIPuzzleSetWidget> CreatePages (Vector2 pageBounds)
		{
			var puzzlesCount = this.puzzleMetadatas.Count;
			var puzzleSetViewSetup = UIThumbnailContainerSetup.Make (5);
			var puzzlesPerPage = this.CalculatePuzzlesPerPage (puzzleSetViewSetup, pageBounds);
			var pagesCount = Mathf.CeilToInt ((float)puzzlesCount / (float)puzzlesPerPage);
			var puzzleSetPages = new List<UIPuzzleSetWidget> (pagesCount);
			for (var i = 0; i < pagesCount; i++) {
				var puzzleMetadatas = this.puzzleMetadatas.Skip (i * puzzlesPerPage).Take (puzzlesPerPage).ToList();
				var puzzleSetPage = this.CreatePage (UIPuzzleSetPrefab);
				puzzleSetPage.Init (this.ContentContainer, puzzleSetViewSetup, puzzleMetadatas);
				puzzleSetPage.TappedPuzzle += this.HandleTappedPuzzle;
				puzzleSetPages.Add (puzzleSetPage);
			}

			// The first puzzle whose PuzzleId matches wins. With no match the index stays 0, and
			// the first page is focused.
			var focusedPuzzleIndex = 0;
			if (!string.IsNullOrEmpty (this.focusedPuzzleId)) {
				for (var i = 0; i < this.puzzleMetadatas.Count; i++) {
					if (string.Equals (this.puzzleMetadatas[i].PuzzleId, this.focusedPuzzleId)) {
						focusedPuzzleIndex = i;
						break;
					}
				}
			}
			// Integer division maps the puzzle to its page. With 20 per page, index 25 gives page
			// 1 and index 19 gives page 0.
			this._focusedPageIndex = focusedPuzzleIndex / puzzlesPerPage;

			return puzzleSetPages;
		}

		protected override int FocusedPageIndex { get { return this._focusedPageIndex; } }

		private int CalculatePuzzlesPerPage (UIThumbnailContainerSetup puzzleSetViewSetup, Vector2 bounds)
		{
			// A temporary thumbnail supplies its ContentContainer width for the capacity
			// calculation and is then destroyed.
			var obj = this.MainContainer.gameObject.AddChild (this.UIPuzzleThumbnailPrefab);
			var puzzleThumbnail = obj.GetComponent<UIPuzzleThumbnail> ();
			var puzzlesPerPage = UIThumbnailContainerWidget<UIPuzzleThumbnail>.MaxThumbnailsPerPage (bounds, puzzleSetViewSetup, puzzleThumbnail);
			NGUITools.Destroy (obj);
			return puzzlesPerPage;
		}

		private void HandleTappedPuzzle (object sender, UIPuzzleSetEventArgs e)
		{
			this.OnTappedPuzzle (e);
		}
	}
}
