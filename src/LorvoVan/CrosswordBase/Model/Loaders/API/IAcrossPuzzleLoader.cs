/*
 * Declares conversion of a stored ICrosswordPuzzle into a parsed IAcrossPuzzle.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.Loaders.API
{
    public interface IAcrossPuzzleLoader
    {
        IAcrossPuzzle LoadAcrossPuzzle(ICrosswordPuzzle puzzle);
    }
}
