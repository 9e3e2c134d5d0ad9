/*
 * Lays out a grid of thumbnails for one page and turns their taps into a typed callback. Init
 * stores the row setup. Once the main container has bounds, a thumbnail is created for every item,
 * and the grid's column count and cell size are derived from the first thumbnail. Empty cells can
 * then be padded with placeholders, each thumbnail's Tapped is subscribed, and the grid is
 * repositioned. Subclasses supply the item count, per-thumbnail setup and the tap handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public abstract class UIThumbnailContainerWidget<T> : UIEmbeddedWidget
		where T : UIThumbnailBase
	{
		public UnityEngine.GameObject ThumbnailPrefab;
		public UnityEngine.GameObject ThumbnailPlaceholderPrefab;
		public UIGrid MainGrid;

		public IList<T> Thumbnails { get; private set; }

		protected UIThumbnailContainerSetup Setup { get; private set; }
		protected int ThumbCount { get; private set; }

		protected abstract void InitThumbnail (T thumb, int index);
		protected abstract void HandleThumbnailTapped (T thumb, EventArgs e);
		protected abstract int ItemCount { get; }

		protected UIThumbnailContainerWidget () : base ()
		{
		}

		protected void Init (UIWidget parentWidget, UIThumbnailContainerSetup setup)
		{
			if (setup == null) {
				throw new ArgumentNullException ("setup");
			}

			this.Setup = setup;
			this.Init (parentWidget, false);
		}

		public static int MaxThumbnailsPerPage (Vector2 bounds, UIThumbnailContainerSetup setup, T thumbnail)
		{
			var containerWidth = (int)bounds.x;
			var marginX = (int)(containerWidth * 0.1f);
			var numberOfColumns = (containerWidth - marginX) / thumbnail.ContentContainer.width;
			return numberOfColumns * setup.RowCount;
		}

		public override void SetChildWidgetsActive (bool active)
		{
			// Activation is toggled only when the state actually changes.
			if (this.MainGrid.gameObject.activeSelf != active) {
				this.MainGrid.gameObject.SetActive (active);
			}
		}

		protected virtual bool ShouldFillPageWithPlaceholders { get { return true; } }

		protected int RowCount { get { return this.Setup.RowCount; } }

		protected override void HandleMainContainerBoundsInitialized ()
		{
			AddThumbailsToGrid ();
			RegisterForThumbnailsEvents ();
			MainGrid.Reposition ();
		}

		private void AddThumbailsToGrid ()
		{
			Vector2? gridCellSize = null;
			var remainingThumbnails = 0;
			// Layout is computed once, from the first thumbnail. With zero items the loop never
			// runs, and no placeholders are added.
			this.Thumbnails = new List<T> (ItemCount);

			for (var i = 0; i < ItemCount; i++) {
				var thumbObj = MainGrid.gameObject.AddChild (this.ThumbnailPrefab);
				thumbObj.name = string.Format ("0_Thumbnail_{0}", this.ThumbCount++.ToString ("D4"));
				var thumb = thumbObj.GetComponent<T> ();

				this.InitThumbnail (thumb, i);

				if (!gridCellSize.HasValue) {
					var thumbsPerPage = ItemCount;
					var thumbsPerRow = this.CalculateThumbnailsPerRow (thumb);
					MainGrid.maxPerLine = thumbsPerRow;

					if (this.ShouldFillPageWithPlaceholders) {
						var totalPerPage = thumbsPerRow * this.RowCount;
						// Placeholders fill the unused cells. At 4 per row and 3 rows there are 12
						// cells, so 7 items leave 5; more items than cells gives a negative count
						// and no placeholders.
						remainingThumbnails = totalPerPage - thumbsPerPage;
						thumbsPerPage = totalPerPage;
					}

					gridCellSize = this.CalculateGridCellSize (thumbsPerPage, thumbsPerRow);
					MainGrid.cellWidth = gridCellSize.Value.x;
					MainGrid.cellHeight = gridCellSize.Value.y;
				}

				// Each thumbnail is stretched to the cell size.
				thumb.MainContainer.width = (int)MainGrid.cellWidth;
				thumb.MainContainer.height = (int)MainGrid.cellHeight;

				this.Thumbnails.Add (thumb);
			}

			if (remainingThumbnails > 0) {
				AddThumbnailPlaceholders (MainGrid, remainingThumbnails, ThumbCount, gridCellSize.Value);
				// ThumbCount is advanced past the placeholders, so the next name index continues
				// after them.
				this.ThumbCount += remainingThumbnails;
			}
		}

		private int CalculateThumbnailsPerRow (T thumbnail)
		{
			var marginWidth = (int)(MainContainer.width * 0.1f);
			return (MainContainer.width - marginWidth) / thumbnail.ContentContainer.width;
		}

		private Vector2 CalculateGridCellSize (int thumbsPerPage, int thumbsPerRow)
		{
			var cellWidth = (int)((float)MainContainer.width / (float)thumbsPerRow);
			// Rows are rounded up. If more rows are needed than RowCount, for example 14 items at
			// 4 per row needing 4 rows against 3, a warning is logged and the height is split over
			// RowCount rows only.
			var numberOfRows = (int)Math.Ceiling ((double)thumbsPerPage / (double)thumbsPerRow);
			if (numberOfRows > this.RowCount) {
				Debug.LogWarning (string.Format ("numberOfRows == {0} but RowCount == {1}. Cropping to {2}", numberOfRows, this.RowCount, this.RowCount));
				numberOfRows = this.RowCount;
			}
			var cellHeight = MainContainer.height / (float)numberOfRows;
			return new Vector2 (cellWidth, cellHeight);
		}

		private void AddThumbnailPlaceholders (UIGrid lastPageGrid, int remainingThumbnails, int thumbnailIndex, Vector2 size)
		{
			for (int i = 0; i < remainingThumbnails; i++) {
				var tp = lastPageGrid.gameObject.AddChild (this.ThumbnailPlaceholderPrefab);
				tp.name = string.Format ("0_Thumbnail_{0}_Placeholder", thumbnailIndex.ToString ("D4"));
				var tph = tp.GetComponent<UIThumbnailPlaceholder> ();
				tph.MainContainer.width = (int)size.x;
				tph.MainContainer.height = (int)size.y;
				thumbnailIndex++;
			}
		}

		private void RegisterForThumbnailsEvents ()
		{
			foreach (var thumb in this.Thumbnails) {
				thumb.Tapped += Thumb_Tapped;
			}
		}

		private void Thumb_Tapped (object sender, EventArgs e)
		{
			this.HandleThumbnailTapped ((T)sender, e);
		}
	}
}
