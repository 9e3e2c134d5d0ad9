using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
	public class ListUncompletedPacksCommand : ListPacksCommandBase
	{
		private readonly IList<IPackMetadata> userPacks;
		private readonly IList<IPackMetadata> iapPacks;

		public ListUncompletedPacksCommand(IList<IPackMetadata> userPacks, IList<IPackMetadata> iapPacks)
		{
			this.userPacks = Validate(userPacks);
			this.iapPacks = Validate(iapPacks);
		}
		
		public override IList<IPackMetadata> Do()
		{
			// Started packs that are not completed (a full grid with wrong letters is not),
			// ordered by fill progress, highest first.
			var startedPacks = new FilterFillProgressPacksCommand(1, 100)
				.Do(userPacks).Where(pack => !pack.Completed).ToList();
			// Packs matched by FilterFillProgressPacksCommand(0, 0). They go after the first group
			// and keep their own order.
			List<IPackMetadata> notStartedPacks = new FilterFillProgressPacksCommand(0, 0)
				.Do(userPacks);

			var sortedStartedPacks = new SortPacksByFillProgressDescendingCommand()
				.Do(startedPacks);
			List<IPackMetadata> sortedNotStartedPacks = new SortPacksByNumberDescendingCommand()
				.Do(notStartedPacks);
			// Purchasable packs are not filtered by progress, so every one of them is listed.
			List<IPackMetadata> sortedIapPacks = new SortPacksByNumberDescendingCommand()
				.Do(iapPacks);

			// The order of concatenation sets the result order: the started group, then the (0, 0)
			// group, then the IAP packs.
			List<IPackMetadata> sortedPacks = new List<IPackMetadata>(sortedStartedPacks);
			sortedPacks.AddRange(sortedNotStartedPacks);
			sortedPacks.AddRange(sortedIapPacks);
			
			return sortedPacks;
		}
	}
}
