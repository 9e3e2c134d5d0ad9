/*
 * Each time a puzzle is completed, overwrites a set of analytics user tags with the player's
 * current settings, sound state, started-game count and score. Tags are set as strings, and the
 * values are read fresh from the local user, statistics and audio manager on every call.
 */
using Brametor.Common.Analytics.API;
using Brametor.Common.Audio.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UseCases.UserAnalytics.API;

namespace LorvoVan.CrosswordBase.UseCases.UserAnalytics.Impl
{
    /// <summary>
    /// On each completed puzzle, tags the user with their settings, sound state and counts.
    /// </summary>
    public class UserAnalyticsUseCase : IUserAnalyticsUseCase
    {
        private readonly IAnalytics analytics;
        private readonly ILocalUser localUser;
        private readonly ICrosswordGameStatistics statistics;
        private readonly IAudioStatusManager audioStatusManager;

        public UserAnalyticsUseCase(IAnalytics analytics, ILocalUser localUser, ICrosswordGameStatistics statistics, IAudioStatusManager audioStatusManager)
        {
            this.analytics = analytics;
            this.localUser = localUser;
            this.statistics = statistics;
            this.audioStatusManager = audioStatusManager;
        }

        /// <summary>
        /// Sets all ten tags on every call, so each completion replaces the earlier values.
        /// </summary>
        public void NotifyPuzzleCompleted()
        {
            // Booleans are sent as "True" or "False", the text that bool.ToString produces.
            analytics.SetUserTag("SoundEnabled", audioStatusManager.AudioEnabled.ToString());
            analytics.SetUserTag("TimerEnabled", localUser.TimerEnabled.ToString());
            analytics.SetUserTag("CellAnimationsEnabled", localUser.CellAnimationsEnabled.ToString());
            analytics.SetUserTag("SkipFilledCells", localUser.SkipFilledCells.ToString());
            analytics.SetUserTag("ShowAnswerLength", localUser.ShowAnswerLength.ToString());
            analytics.SetUserTag("LockCorrectWords", localUser.LockCorrectWords.ToString());
            // These two values are sent as stored on the user, without conversion, and may be
            // null.
            analytics.SetUserTag("LookUpSource", localUser.LookUpSource);
            analytics.SetUserTag("GameplayAppearance", localUser.GameplayAppearance);
            // The started-game count comes from the game statistics, while the score comes from
            // the local user.
            analytics.SetUserTag("StartedGames", statistics.StartedGames.ToString());
            analytics.SetUserTag("TotalScore", localUser.TotalScore.ToString());
        }
    }
}
