/*
 * Declares lookup of pack metadata by id, either for a single id or for a list of ids.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IPackMetadataLoader
    {
        IPackMetadata LoadPackMetadata (string packId);
        IList<IPackMetadata> LoadPackMetadatas (IList<string> packsIds);
    }
}
