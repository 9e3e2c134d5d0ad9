/*
 * Event data carrying the metadata of the tapped pack, raised by the pack set widgets.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using System;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIUserPackEventArgs : EventArgs
	{
		public readonly IPackMetadata PackMetadata;

		public UIUserPackEventArgs (IPackMetadata packMetadata) : base ()
		{
			this.PackMetadata = packMetadata;
		}
	}
}
