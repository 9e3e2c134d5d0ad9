/*
 * Base for a paged scroll view whose pages are built only once the content container has a size.
 * Init subscribes to the container's change notification before running the embedded base Init.
 * The first change marks the bounds as initialized and schedules page creation through
 * MainThreadHelper. Page creation sizes the grid cells to the container and centres on the focused
 * page. From then on, only the centred page and its neighbours keep their child widgets active.
 */
using Brametor.Common.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public abstract class UIPagedScrollWidget<T_Page> : UIEmbeddedWidget
			where T_Page : UIEmbeddedWidget
	{
		public UIWidget ContentContainer;
		public UIGrid ContentGrid;
		public UIScrollBar ScrollBar;
		public UICenterOnChild CenterOnChild;
		public TweenAlpha TweenAlpha;
		public UIScrollView ScrollView;

		private bool contentContainerBoundsInitialized = false;
		/// <summary>
		/// Next page index handed out by CreatePage. It is never reset, so indexes follow creation
		/// order and match positions in Pages.
		/// </summary>
		private int pageCount = 0;

		public IList<T_Page> Pages { get; private set; }

		protected abstract IList<T_Page> CreatePages (Vector2 pageBounds);

		protected UIPagedScrollWidget () : base ()
		{
		}

		protected void Init (UIWidget parentWidget)
		{
			RegisterForBoundsEvents ();
			this.Init (parentWidget, true);
		}

		protected virtual void HandleWidgetShown ()
		{

		}

		protected void HandleContentContainerBoundsInitialized ()
		{
			if (this.TweenAlpha != null) {
				this.TweenAlpha.PlayForward ();
			}

			var containerWidth = ContentContainer.width;
			var containerHeight = ContentContainer.height;
			var pageBounds = new Vector2 (containerWidth, containerHeight);
			this.Pages = this.CreatePages (pageBounds);

			// With zero pages nothing is laid out, and HandleWidgetShown is never called.
			if (this.Pages.Count > 0) {
				ContentGrid.cellWidth = containerWidth;
				ContentGrid.cellHeight = containerHeight;
				ContentGrid.Reposition ();

				// A swipe of one tenth of the container width moves to another page; a width of
				// 1000 gives 100.
				CenterOnChild.nextPageThreshold = ContentContainer.width / 10f;
				// The first centring on the focused page uses a very stiff spring. The first
				// finished centring then lowers it to 15 for later movement.
				CenterOnChild.springStrength = 99999f;

				CenterOnChild.onFinished = () =>
				{
					if (CenterOnChild.springStrength > 15f)
					{
						CenterOnChild.springStrength = 15f;
					}
				};
				CenterOnChild.enabled = true;
				// FocusedPageIndex must be a valid index into Pages; the default is 0.
				CenterOnChild.CenterOn (Pages [this.FocusedPageIndex].gameObject.transform);
				CenterOnChild.onCenter += HandlePageCentered;

				// With several pages, the scrollbar is activated after two end-of-frame waits, and
				// HandleWidgetShown follows it.
				if (this.RequiresScrollbar) {
					StartCoroutine(ShowScrollBar ());
				} else {
					HandleWidgetShown ();
				}
			}
		}

		public void FadeOut (float? duration = null)
		{
			if (this.TweenAlpha != null) {
				// A null duration keeps the tween's current duration.
				this.TweenAlpha.duration = duration ?? this.TweenAlpha.duration;
				this.TweenAlpha.PlayReverse ();
			}
		}

		protected T_Page CreatePage (GameObject pagePrefab)
		{
			var pageObj = NGUITools.AddChild (ContentGrid.gameObject, pagePrefab);
			var page = pageObj.GetComponent<T_Page> ();
			page.Index = this.pageCount++;
			pageObj.name = string.Format ("Page{0}", page.Index.ToString ("D4"));

			return page;
		}

		protected virtual int FocusedPageIndex { get { return 0; } }

		private void HandlePageCentered (GameObject pageObj)
		{
			var page = pageObj.GetComponent<T_Page> ();
			var pageIndex = page.Index;

			// Neighbours are clamped at the ends. With 5 pages, centring page 0 keeps pages 0 and
			// 1 active, and centring page 2 keeps pages 1 to 3 active.
			var prevPageIndex = (pageIndex > 0) ? (pageIndex - 1) : pageIndex;
			var nextPageIndex = (pageIndex < this.Pages.Count - 1) ? (pageIndex + 1) : pageIndex;

			for (var i = 0; i < this.Pages.Count; i++) {
				var shouldBeActive = (i == prevPageIndex || i == pageIndex || i == nextPageIndex);
				this.Pages [i].SetChildWidgetsActive (shouldBeActive);
			}
		}

		private void RegisterForBoundsEvents ()
		{
			ContentContainer.onChange += HandleContentContainerBoundsChanged;
		}

		private void HandleContentContainerBoundsChanged ()
		{
			// Only the first change triggers page creation; later bound changes are ignored.
			if (!contentContainerBoundsInitialized) {
				contentContainerBoundsInitialized = true;
				MainThreadHelper.InvokeOnMainThread (HandleContentContainerBoundsInitialized);
			}
		}

		protected bool RequiresScrollbar {
			get { return this.Pages.Count > 1; }
		}

		IEnumerator ShowScrollBar ()
		{
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			ScrollBar.gameObject.SetActive (true);
			HandleWidgetShown ();
		}

	}
}
