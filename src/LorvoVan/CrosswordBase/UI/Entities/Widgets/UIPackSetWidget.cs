/*
 * Shows one page of pack thumbnails. Init stores the pack list, and the thumbnail container base
 * builds one UIPackThumbnail per pack through ItemCount and InitThumbnail. A tap on any thumbnail
 * is raised again as TappedPack, carrying that pack's metadata.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPackSetWidget : UIThumbnailContainerWidget<UIPackThumbnail>
	{
		private IList<IPackMetadata> packMetadatas;

		public UIPackSetWidget () : base ()
		{
		}

		public void Init (UIWidget parentWidget, UIThumbnailContainerSetup setup, IList<IPackMetadata> packMetadatas)
		{
			if (packMetadatas == null) {
				throw new ArgumentNullException ("packMetadatas");
			}

			this.packMetadatas = packMetadatas;
			this.Init (parentWidget, setup);
		}

		public event EventHandler<UIUserPackEventArgs> TappedPack;

		protected virtual void OnTappedPack (UIUserPackEventArgs e)
		{
			var tappedPackHandler = TappedPack;
			if (tappedPackHandler != null) {
				tappedPackHandler (this, e);
			}
		}

		/// <summary>
		/// This sets how many times the base calls InitThumbnail, with indexes from 0 to Count
		/// minus 1.
		/// </summary>
		protected override int ItemCount { get { return this.packMetadatas.Count; } }

		protected override void InitThumbnail (UIPackThumbnail thumb, int index)
		{
			var packMetadata = this.packMetadatas [index];
			thumb.Init (packMetadata);
		}

		protected override void HandleThumbnailTapped (UIPackThumbnail thumb, EventArgs e)
		{
			// The event reports the tapped thumbnail's own metadata, which InitThumbnail assigned
			// from this page's list.
			this.OnTappedPack (new UIUserPackEventArgs (thumb.PackMetadata));
		}
	}
}
