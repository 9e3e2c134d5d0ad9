/*
 * Per-entry progress record holding the clue number, orientation and filled-cell count that the
 * serializer round-trips.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Model.UserData.Impl
{
	public class UserEntry : IUserEntry
	{
		public UserEntry() {}
		public int Number { get; set; }
		public EntryOrientation Orientation { get; set; }
		public int FillCount { get; set; }
	}
}
