/*
 * Declares a two-way mapping between crossword puzzle metadata and a non-generic Hashtable, for
 * the storage layer.
 */
using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.API {

    public interface ICrosswordPuzzleMetadataSerializer {

        System.Collections.Hashtable Serialize(ICrosswordPuzzleMetadata puzzleMetadata);

        ICrosswordPuzzleMetadata Deserialize(System.Collections.Hashtable serializedPuzzleMetadata);

    }

}
