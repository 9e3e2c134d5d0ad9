/*
 * Declares loading pack metadata by pack id and saving a pack's metadata.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Storage.API
{
    public interface IPackMetadataStorage
    {
        IPackMetadata Load (string packId);
        void Save (IPackMetadata packMetadata);
    }
}
