/*
 * Orders packs from highest to lowest position, either by raw Number or by rank-by-Number plus
 * each pack's Offset, and in the second case writes that position back into SortPosition on the
 * pack objects themselves.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
	public class SortPacksByNumberDescendingCommand : ISortPacksCommand
	{
		private readonly bool ignoreOffset;

		public SortPacksByNumberDescendingCommand(bool ignoreOffset = false)
		{
			this.ignoreOffset = ignoreOffset;
		}

		public List<IPackMetadata> Do(IList<IPackMetadata> srcPacks)
		{
			if (ignoreOffset)
			{
				return srcPacks
					.OrderByDescending(packMeta => packMeta.Number)
					.ToList();
			}

			var sortedByNumberPacks = srcPacks
				.OrderBy(pm => pm.Number)
				.ToList();
			for (var i = 0; i < sortedByNumberPacks.Count; i++)
			{
				var packMeta = sortedByNumberPacks[i];
				// This changes the shared pack metadata. Example: Numbers 5, 7 and 9 with Offsets
				// 0, 3 and 0 get positions 0, 4 and 2, so the result order is 7, 9, 5.
				packMeta.SortPosition = i + packMeta.Offset;
			}
			return sortedByNumberPacks
				.OrderByDescending(pm => pm.SortPosition)
				.ToList();
		}
	}
}
