/*
 * Declares the gameplay grid as a two-dimensional IGameCell array, with across and down clue lists
 * and counts of white and shaded squares.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.API.Clue;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGamePuzzle
    {
        IGameCell[,] Cells { get; }
        IList<IGameClue> AcrossClues { get; }
        IList<IGameClue> DownClues { get; }

        int WhiteSquareCellCount { get; }
        int ShadedSquareCellCount { get; }
    }
}
