/*
 * Declares a sort over pack metadata; IPackMetadata exposes a settable SortPosition.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Commands.API
{
    public interface ISortPacksCommand
    {
        List<IPackMetadata> Do(IList<IPackMetadata> srcPacks);
    }
}
