/*
 * Declares per-puzzle identity and progress: id, number, title, author, lock state, completion
 * count and flag, score, total time, an extra object and fill progress. Only FillProgress and
 * Completed have change events.
 */
using System;

namespace LorvoVan.CrosswordBase.Model.Metadata.API
{
    public interface ICrosswordPuzzleMetadata
    {
        string PuzzleId { get; set; }
        int PuzzleNumber { get; set; }
        string Title { get; set; }
        string Author { get; set; }
        bool Locked { get; set; }
        int CompleteCount { get; set; }
        bool Completed { get; set; }
        int Score { get; set; }
        int TotalTimeMs { get; set; }

        PuzzleExtra Extra { get; }
        int FillProgress { get; set; }

        event EventHandler FillProgressChanged;
        event EventHandler CompletedChanged;
    }
}
