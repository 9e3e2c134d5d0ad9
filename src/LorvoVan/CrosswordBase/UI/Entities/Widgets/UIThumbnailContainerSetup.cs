/*
 * Carries the row count per page used for thumbnail grid layout and per-page capacity.
 */
namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIThumbnailContainerSetup
	{
		public readonly int RowCount;

		public UIThumbnailContainerSetup (int rowCount)
		{
			this.RowCount = rowCount;
		}

		public static UIThumbnailContainerSetup Make (int rowCount)
		{
			return new UIThumbnailContainerSetup (rowCount);
		}
	}
}
