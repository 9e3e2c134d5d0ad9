/*
 * Common tile behaviour. Init activates the object, and Awake disables the button for locked
 * tiles. HandleTap raises Tapped only when the tile is unlocked, so locked tiles never report
 * taps.
 */
using System;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public abstract class UIThumbnailBase : MonoBehaviour
	{
		public UIButton Button;
		public UIWidget MainContainer;
		public UIWidget ContentContainer;

		public event EventHandler Tapped;

		protected abstract bool IsLocked { get; }

		protected UIThumbnailBase () : base ()
		{
		}

		protected void Init ()
		{
			this.gameObject.SetActive (true);
		}

		protected virtual void OnTapped (EventArgs e)
		{
			var tappedHandler = Tapped;
			if (tappedHandler != null) {
				tappedHandler (this, e);
			}
		}

		protected virtual void Awake ()
		{
			this.Button.enabled = !this.IsLocked;
		}

		public void HandleTap ()
		{
			if (!this.IsLocked) {
				OnTapped (EventArgs.Empty);
			}
		}
	}
}
