/*
 * Declares counters of started and completed games, Notify methods that take puzzle metadata, and
 * matching events carrying CrosswordGameStatisticsEventArgs.
 */
using System;
using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Statistics.API
{
    public interface ICrosswordGameStatistics
    {
        event EventHandler<CrosswordGameStatisticsEventArgs> GameStarted;
        event EventHandler<CrosswordGameStatisticsEventArgs> GameCompleted;

        int StartedGames { get; }
        int CompletedGames { get; }

        void NotifyGameStarted (ICrosswordPuzzleMetadata puzzleMetadata);
        void NotifyGameCompleted (ICrosswordPuzzleMetadata puzzleMetadata);
    }
}
