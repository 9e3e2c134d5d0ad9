/*
 * Across-specific entry that forwards its model entry, user entry and cells unchanged to
 * GameEntry; only the constructor's IAcrossEntry parameter sets it apart.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Entries
{
	public class GameAcrossEntry : GameEntry
	{
		public GameAcrossEntry ( IAcrossEntry modelEntry, IUserEntry userEntry, IList<GameWhiteSquareCell> cells )
			: base( modelEntry, userEntry, cells ) {}
	}
}
