/*
 * Down-specific entry that passes its IDownEntry model, user entry and cells straight to GameEntry
 * and adds nothing else.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Entries
{
	public class GameDownEntry : GameEntry
	{
		public GameDownEntry ( IDownEntry modelEntry, IUserEntry userEntry, IList<GameWhiteSquareCell> cells )
			: base( modelEntry, userEntry, cells ) {}
	}
}
