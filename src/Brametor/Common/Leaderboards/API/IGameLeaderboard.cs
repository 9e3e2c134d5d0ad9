/*
 * Leaderboard contract that tracks the highest score, total score and lowest time as nullable
 * ints, each with its own change event. Games report either a score or a time in milliseconds. Two
 * small providers expose a nullable game time and a nullable score.
 */
using System;

namespace Brametor.Common.Leaderboards.API
{
    public interface IGameLeaderboard
    {       
        int? HighestScore { get; }
        int? TotalScore { get; }
        int? LowestTime { get; }
        
        event EventHandler<GameLeaderboardEventArgs> HighestScoreChanged;
        event EventHandler<GameLeaderboardEventArgs> TotalScoreChanged;
        event EventHandler<GameLeaderboardEventArgs> LowestTimeChanged;

        void ReportGameScore(int gameScore);
        void ReportGameTime(int gameTimeMs);
    }


    public interface IGameTimeProvider
    {
        int? GameTime { get; }
    }

    public interface IScoreProvider
    {
        int? Score { get; }
    }
}
