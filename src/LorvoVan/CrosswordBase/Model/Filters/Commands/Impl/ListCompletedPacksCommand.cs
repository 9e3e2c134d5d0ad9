/*
 * Builds the list of packs whose Completed flag is set, then orders it with
 * SortPacksByNumberDescendingCommand.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    /// <summary>
    /// Only completed packs, sorted by number.
    /// </summary>
    public class ListCompletedPacksCommand : ListPacksCommandBase
    {
        private readonly IList<IPackMetadata> srcPacks;

        public ListCompletedPacksCommand(IList<IPackMetadata> srcPacks)
        {
            // A null source becomes empty, so Do returns an empty result.
            this.srcPacks = Validate(srcPacks);
        }

        #region ICommand implementation

        public override IList<IPackMetadata> Do()
        {
            // Filtering comes before sorting, so only completed packs reach the sort command, and
            // ToList hands it a separate list.
            var completedSrcPacks = srcPacks.Where(pack => pack.Completed).ToList();
            return new SortPacksByNumberDescendingCommand(false).Do(completedSrcPacks);
        }


        #endregion
    }
}
