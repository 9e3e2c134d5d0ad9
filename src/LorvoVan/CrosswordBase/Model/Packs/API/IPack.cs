/*
 * Declares a full pack: its description plus the list of crossword puzzles it holds.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.Packs.API
{
    public interface IPack : IPackDescription, IPackIdentification
    {
        IList<ICrosswordPuzzle> CrosswordPuzzles { get; } 
    }
}
