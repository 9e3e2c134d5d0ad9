/*
 * Declares a two-way mapping between a whole crossword puzzle and a non-generic Hashtable for
 * storage.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Storage.Serialization.API {

    public interface ICrosswordPuzzleSerializer {

        System.Collections.Hashtable Serialize(ICrosswordPuzzle puzzle);
        ICrosswordPuzzle Deserialize(System.Collections.Hashtable serializedPuzzle);

    }

}
