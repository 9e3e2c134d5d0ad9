/*
 * Splits a pack list into scrollable pages of three-row pack grids. The paged scroll base calls
 * CreatePages once the content size is known, and each page receives a consecutive slice of the
 * list. Each page's TappedPack is forwarded through this widget's own TappedPack. When the widget
 * has finished showing, it may play the scrollbar tween and then raises Shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPagedPackSetWidget : UIPagedScrollWidget<UIPackSetWidget>
	{
		private IList<IPackMetadata> packMetadatas;

		public GameObject UIPackThumbnailPrefab;
		public GameObject UIPackSetPrefab;
		public TweenScale ScrollbarTweenScale;

		public UIPagedPackSetWidget () : base ()
		{
		}

		public void Init (UIWidget parentWidget, IList<IPackMetadata> packMetadatas)
		{
			if (packMetadatas == null) {
				throw new ArgumentNullException ("packMetadatas");
			}

			this.packMetadatas = packMetadatas;
			this.Init (parentWidget);
		}

		public event EventHandler Shown;
		public event EventHandler<UIUserPackEventArgs> TappedPack;

		protected virtual void OnShown (EventArgs e)
		{
			var shownHandler = Shown;
			if (shownHandler != null) {
				shownHandler (this, e);
			}
		}

		protected virtual void OnTappedPack (UIUserPackEventArgs e)
		{
			var tappedPackHandler = TappedPack;
			if (tappedPackHandler != null) {
				tappedPackHandler (this, e);
			}
		}

		protected override IList<UIPackSetWidget> CreatePages(Vector2 pageBounds)
		{
			var packsCount = this.packMetadatas.Count;
			var packSetViewSetup = UIThumbnailContainerSetup.Make (3);
			// Capacity per page depends on the page width and one thumbnail's width. For example,
			// 20 packs at 12 per page give two pages, holding packs 0 to 11 and 12 to 19.
			var packsPerPage = this.CalculatePacksPerPage (packSetViewSetup, pageBounds);
			var pagesCount = Mathf.CeilToInt ((float)packsCount / (float)packsPerPage);
			var packSetPages = new List<UIPackSetWidget> (pagesCount);

			for (var i = 0; i < pagesCount; i++) {
				var packMetadatas = this.packMetadatas.Skip (i * packsPerPage).Take (packsPerPage).ToList();
				var packSetPage = this.CreatePage (UIPackSetPrefab);
				packSetPage.Init (this.ContentContainer, packSetViewSetup, packMetadatas);
				packSetPage.TappedPack += HandleTappedPack;

				packSetPages.Add (packSetPage);
			}

			return packSetPages;
		}

		protected override void HandleWidgetShown ()
		{
			// RequiresScrollbar is true only when there is more than one page, so a single page
			// skips the tween.
			if (this.RequiresScrollbar && this.ScrollbarTweenScale != null) {
				ScrollbarTweenScale.PlayForward ();
			}
			OnShown (EventArgs.Empty);
		}

		private int CalculatePacksPerPage (UIThumbnailContainerSetup packSetViewSetup, Vector2 bounds)
		{
			// Creates a throwaway thumbnail only to read its ContentContainer width for the column
			// count, then destroys it.
			var obj = this.MainContainer.gameObject.AddChild (this.UIPackThumbnailPrefab);
			var packThumbnail = obj.GetComponent<UIPackThumbnail> ();
			var packsPerPage = UIThumbnailContainerWidget<UIPackThumbnail>.MaxThumbnailsPerPage (bounds, packSetViewSetup, packThumbnail);
			NGUITools.Destroy (obj);
			return packsPerPage;
		}

		private void HandleTappedPack (object sender, UIUserPackEventArgs e)
		{
			this.OnTappedPack (e);
		}
	}
}
