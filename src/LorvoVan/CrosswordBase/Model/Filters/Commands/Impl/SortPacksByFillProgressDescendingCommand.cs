/*
 * Returns a new list of the given packs ordered by FillProgress, highest first; OrderByDescending
 * is stable, so packs with equal progress keep their input order.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
	public class SortPacksByFillProgressDescendingCommand : ISortPacksCommand
	{
		public SortPacksByFillProgressDescendingCommand()
		{
		
		}

		public List<IPackMetadata> Do (IList<IPackMetadata> srcPacks)
		{
			return srcPacks
				.OrderByDescending(packMeta => packMeta.FillProgress)
				.ToList();
		}
	}
}
