/*
 * Declares loading a single puzzle by id and saving either a single puzzle or a list.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Storage.API
{
    public interface ICrosswordPuzzleStorage
    {
        ICrosswordPuzzle Load(string puzzleId);
        void Save(ICrosswordPuzzle puzzle);
        void Save(IList<ICrosswordPuzzle> puzzles);
    }
}
