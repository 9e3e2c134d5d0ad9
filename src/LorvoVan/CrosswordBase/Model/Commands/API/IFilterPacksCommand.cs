/*
 * Declares a filter over pack metadata that returns a concrete List of the kept packs.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Commands.API
{
    public interface IFilterPacksCommand
    {
        List<IPackMetadata> Do (IList<IPackMetadata> srcPacks);
    }
}
