using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.API {

    /// <summary>
    /// Converts pack metadata to and from a Hashtable for storage.
    /// </summary>
    public interface IPackMetadataSerializer {

        System.Collections.Hashtable Serialize(IPackMetadata packMetadata);

        /// <summary>
        /// Takes a table in the shape Serialize produces.
        /// </summary>
        IPackMetadata Deserialize(System.Collections.Hashtable serializedPackMetadata);

    }

}
