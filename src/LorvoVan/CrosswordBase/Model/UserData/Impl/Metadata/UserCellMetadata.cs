/*
 * Empty base class for per-cell user metadata; it adds no state.
 */
using LorvoVan.CrosswordBase.Model.UserData.API.Metadata;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl.Metadata
{
	public class UserCellMetadata : IUserCellMetadata
	{
		public UserCellMetadata()
		{
		}
	}
}
