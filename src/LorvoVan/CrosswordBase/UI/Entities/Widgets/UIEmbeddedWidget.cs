using System;
using Brametor.Common.Utils;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	/// <summary>
	/// Serves as the base class for any type of embedded widget UI entity implementation.
	/// </summary>
	public abstract class UIEmbeddedWidget : MonoBehaviour
	{
		/// <summary>
		/// The widget this embedded widget is sized or anchored against.
		/// </summary>
		private UIWidget parentWidget;
		/// <summary>
		/// Flag that indicates if this embedded widget should be anchored to parent
		/// at initialization or not.
		/// </summary>
		private bool shouldAnchorToParent;

		/// <summary>
		/// Indicates if this embedded widget's main container has had its size computation done.
		/// </summary>
		private bool mainContainerBoundsInitialized;

		/// <summary>
		/// The UIWidget that serves as the container for all of this embedded widget's UI elements.
		/// </summary>
		public UIWidget MainContainer;

		protected void Init(UIWidget parentWidget, bool shouldAnchorToParent = false)
		{
			if (parentWidget == null)
			{
				throw new ArgumentNullException("parentWidget");
			}

			this.parentWidget = parentWidget;
			this.shouldAnchorToParent = shouldAnchorToParent;
			// Activation comes after storing both fields, so Awake on the first activation of an
			// inactive object reads them.
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Optional custom data for consumers to interface this embedded widget with (such as a model object).
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Sets the active state of this embedded widget's child widgets.
		/// </summary>
		/// <param name="active"></param>
		public virtual void SetChildWidgetsActive(bool active)
		{
		}

		protected virtual void HandleMainContainerBoundsInitialized()
		{
		}

		protected virtual void Awake()
		{
			// Subscribing before sizing lets the size change made below raise the first onChange.
			RegisterForBoundsEvents();

			// Decides how this embedded widget behaves on size computation:
			if (shouldAnchorToParent)
			{
				AnchorMainContainerToParentWidget();
			}
			else
			{
				AssignParentWidgetSizeToMainContainer();
			}
		}

		private void RegisterForBoundsEvents()
		{
			MainContainer.onChange += HandleMainContainerBoundsChanged;
		}

		private void HandleMainContainerBoundsChanged()
		{
			// Only the first bounds change counts, so HandleMainContainerBoundsInitialized is
			// queued at most once per instance.
			if (!mainContainerBoundsInitialized)
			{
				mainContainerBoundsInitialized = true;
				Brametor.Common.Utils.MainThreadHelper.InvokeOnMainThread(HandleMainContainerBoundsInitialized);
			}
		}

		private void AnchorMainContainerToParentWidget()
		{
			// Code to make sure we update on Start so we don't get more OnChange events that we need to.
			MainContainer.updateAnchors = UIRect.AnchorUpdate.OnStart;

			// Relative values of 0 on left and bottom and 1 on right and top, with zero offsets,
			// make the container match the parent's edges.
			MainContainer.leftAnchor.Set(parentWidget.transform, 0.0f, 0.0f);
			MainContainer.rightAnchor.Set(parentWidget.transform, 1f, 0f);
			MainContainer.topAnchor.Set(parentWidget.transform, 1f, 0f);
			MainContainer.bottomAnchor.Set(parentWidget.transform, 0.0f, 0.0f);
		}

		private void AssignParentWidgetSizeToMainContainer()
		{
			// The size is copied once, in Awake; later changes to the parent's size are not
			// followed.
			MainContainer.width = parentWidget.width;
			MainContainer.height = parentWidget.height;
		}
	}
}
