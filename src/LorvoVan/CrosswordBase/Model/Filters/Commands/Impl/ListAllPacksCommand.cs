/*
 * Lists userPacks followed by iapPacks, each group sorted on its own by
 * SortPacksByNumberDescendingCommand with the flag false.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    public class ListAllPacksCommand : ListPacksCommandBase
    {
        private readonly IList<IPackMetadata> userPacks;

        private readonly IList<IPackMetadata> iapPacks;

        public ListAllPacksCommand(IList<IPackMetadata> userPacks, IList<IPackMetadata> iapPacks)
        {
            // Null lists become empty, so Do never meets null.
            this.userPacks = Validate(userPacks);
            this.iapPacks = Validate(iapPacks);
        }

        #region ICommand implementation

        public override IList<IPackMetadata> Do()
        {
            var sortedUserPacks = new SortPacksByNumberDescendingCommand(false).Do(userPacks);
            var sortedIapPacks = new SortPacksByNumberDescendingCommand(false).Do(iapPacks);

            // The groups are concatenated, not merged, so every userPacks entry comes before every
            // iapPacks entry whatever the numbers.
            var ret = new List<IPackMetadata>(sortedUserPacks);
            ret.AddRange(sortedIapPacks);

            return ret;
        }

        #endregion
    }
}
