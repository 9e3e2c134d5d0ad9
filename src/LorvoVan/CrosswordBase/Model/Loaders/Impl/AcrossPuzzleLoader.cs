using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Loaders.API;
using LorvoVan.CrosswordBase.Model.Parser.Impl;

namespace LorvoVan.CrosswordBase.Model.Loaders.Impl
{
    /// <summary>
    /// Parses a stored puzzle's contents under the puzzle's id. No stored puzzle gives null.
    /// </summary>
    public class AcrossPuzzleLoader : IAcrossPuzzleLoader
    {
        public IAcrossPuzzle LoadAcrossPuzzle(ICrosswordPuzzle puzzle)
        {
            if (puzzle == null)
                return null;
            return new AcrosPuzzleV2Parser(puzzle.Contents, puzzle.PuzzleId).Parse();
        }
    }
}
