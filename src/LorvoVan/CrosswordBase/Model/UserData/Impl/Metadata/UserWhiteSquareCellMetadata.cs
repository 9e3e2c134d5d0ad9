/*
 * Metadata for white squares that records only whether the letter was revealed, fixed when the
 * object is constructed.
 */
using LorvoVan.CrosswordBase.Model.UserData.API.Metadata;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Metadata
{
	public class UserWhiteSquareCellMetadata : UserCellMetadata, IUserWhiteSquareCellMetadata
	{
		public UserWhiteSquareCellMetadata(bool revealed = false)
		{
			this.Revealed = revealed;
		}

		public bool Revealed { get; private set; }
	}
}
