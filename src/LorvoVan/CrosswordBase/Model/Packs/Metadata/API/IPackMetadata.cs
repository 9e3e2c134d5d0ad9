/*
 * Declares a pack's stored state: descriptive fields, extra purchase data, and its puzzles'
 * metadata list. Completed and FillProgress are read-only here, with UpdateFillProgress and
 * UpdateCompleted as separate methods. ICrosswordPuzzleMetadata carries settable per-puzzle fields
 * of the same names.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Metadata.API
{
    public interface IPackMetadata : IPackIdentification
    {
        int Number { get; }
        string Title { get; set; }
        string Size { get; set; }
        IPackExtra Extra { get; }
        IList<ICrosswordPuzzleMetadata> PuzzleMetadatas { get; }
        bool Completed { get; }
        int FillProgress { get; }
        bool Opened { get; set; }
        string Difficulty { get; set; }
        string Shape { get; set; }
        int Offset { get; set; }

        void UpdateFillProgress ();
        void UpdateCompleted ();

        int SortPosition { get; set; }
    }
}
