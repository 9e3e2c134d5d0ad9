/*
 * Declares a parsed puzzle with its identity and credits, grid dimensions, the cell grid, across
 * and down entry lists, and an IsValid check.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.API
{
    public interface IAcrossPuzzle
    {
        string ID { get; }
        string Title { get; }
        string Author { get; }
        string Copyright { get; }
        int NumberOfRows { get; }
        int NumberOfColumns { get; }

        IGrid Grid { get; }
        IList<IAcrossEntry> AcrossEntries { get; }
        IList<IDownEntry> DownEntries { get; }

        bool IsValid ();
    }
}
