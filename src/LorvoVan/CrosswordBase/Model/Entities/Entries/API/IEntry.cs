/*
 * Declares one answer slot: answer and clue text, number, size and orientation. It also has the
 * starting row and column, the white cells it covers, and an integer Key.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Entries.API
{
    public interface IEntry
    {
        string Answer { get; }
        string Clue { get; }
        int Number { get; }
        int Size { get; }
        EntryOrientation Orientation { get; }
        int StartRow { get; }
        int StartColumn { get; }

        IList<IWhiteSquareCell> Cells { get; }

        int Key { get; }
    }
}
