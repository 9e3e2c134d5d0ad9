/*
 * Extends the loader with AddPacks, which takes IPack objects and returns a metadata list, and
 * with Save for a single pack's metadata.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IPackMetadataManager : IPackMetadataLoader
    {
        IList<IPackMetadata> AddPacks (IList<IPack> packs);
        void Save (IPackMetadata packMetadata);
    }
}
