using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.API {

    /// <summary>
    /// Converts pack metadata to and from a Hashtable for storage.
    /// </summary>
    public interface IPackMetadataSerializer {

        System.Collections.Hashtable Serialize(IPackMetadata packMetadata);

        /// <summary>
        /// Takes a table in the shape Serialize produces; an offset or sort position that an older
        /// version did not write reads as 0.
        /// </summary>
        IPackMetadata Deserialize(System.Collections.Hashtable serializedPackMetadata);

    }

}
