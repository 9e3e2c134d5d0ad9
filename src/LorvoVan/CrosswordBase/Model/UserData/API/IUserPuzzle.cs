/*
 * Declares the player's copy of a puzzle: a cell grid and across and down entries, each keyed by
 * int.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;

namespace LorvoVan.CrosswordBase.Model.UserData.API
{
    public interface IUserPuzzle
    {
        string PuzzleID { get; }
        IUserCell[,] Cells { get;  }
        IDictionary<int, IUserEntry> AcrossEntries { get; }
        IDictionary<int, IUserEntry> DownEntries { get; }
    }
}
