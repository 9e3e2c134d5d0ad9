using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    /// <summary>
    /// Only packs with progress exactly 100, sorted by number.
    /// </summary>
    public class ListCompletedPacksCommand : ListPacksCommandBase
    {
        private readonly IList<IPackMetadata> srcPacks;

        public ListCompletedPacksCommand(IList<IPackMetadata> srcPacks)
        {
            this.srcPacks = Validate(srcPacks);
        }

        #region ICommand implementation

        public override IList<IPackMetadata> Do()
        {
            var completedSrcPacks = new FilterFillProgressPacksCommand(100, 100).Do(srcPacks);
            var ret = new SortPacksByNumberDescendingCommand(false).Do(completedSrcPacks);

            return ret;
        }

        #endregion
    }
}
