/*
 * Counts started and completed crossword games across app runs. Both counters are read through
 * PlayerPrefsHelper at construction and written back through the private property setters on every
 * change. As a result, each Notify call persists the new count before raising its event with the
 * puzzle's metadata.
 */
using System;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Statistics.API;

namespace LorvoVan.CrosswordBase.Statistics.Impl
{
    public class CrosswordGameStatistics : ICrosswordGameStatistics
    {
        #region Constants

        /// <summary>
        /// Each counter has its own key, and the same keys are used for reading at construction and
        /// for writing on every change.
        /// </summary>
        private const string playerPrefsKeyStartedGames = "mobi.lorvovan.crossword.en.Statistics.StartedGames";
        private const string playerPrefsKeyCompletedGames = "mobi.lorvovan.crossword.en.Statistics.CompletedGames";

        #endregion

        #region Fields        

        private int _startedGames;

        private int _completedGames;

        #endregion

        #region Events

        public event EventHandler<CrosswordGameStatisticsEventArgs> GameStarted;

        public event EventHandler<CrosswordGameStatisticsEventArgs> GameCompleted;

        #endregion

        #region Construction

        public CrosswordGameStatistics()
        {
            // Values are stored as longs and narrowed to int here.
            this._startedGames = ReadIntFromDisk(playerPrefsKeyStartedGames);
            this._completedGames = ReadIntFromDisk(playerPrefsKeyCompletedGames);
        }

        #endregion

        #region Sending events

        protected virtual void OnGameStarted(CrosswordGameStatisticsEventArgs e)
        {
            // Copying the handler before the null check avoids a race with a last unsubscribe
            // between the check and the call.
            EventHandler<CrosswordGameStatisticsEventArgs> handler = this.GameStarted;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnGameCompleted(CrosswordGameStatisticsEventArgs e)
        {
            EventHandler<CrosswordGameStatisticsEventArgs> handler = this.GameCompleted;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IStatistics implementation

        public void NotifyGameStarted(ICrosswordPuzzleMetadata puzzleMetadata)
        {
            // The setter saves the new count before the event fires, so handlers that read
            // StartedGames see the incremented value.
            StartedGames++;
            OnGameStarted(new CrosswordGameStatisticsEventArgs(puzzleMetadata));
        }

        public void NotifyGameCompleted(ICrosswordPuzzleMetadata puzzleMetadata)
        {
            // Same order for completed games: the count is saved first, then GameCompleted is
            // raised.
            CompletedGames++;
            OnGameCompleted(new CrosswordGameStatisticsEventArgs(puzzleMetadata));
        }

        public int StartedGames {
            get
            {
                return _startedGames;
            }
            // Private, so only the Notify methods change the count, and each change is written at
            // once.
            private set
            {
                _startedGames = value;
                SaveIntToDisk(playerPrefsKeyStartedGames, _startedGames);
            }
        }

        public int CompletedGames
        {
            get
            {
                return _completedGames;
            }
            private set
            {
                _completedGames = value;
                SaveIntToDisk(playerPrefsKeyCompletedGames, _completedGames);
            }
        }

        #endregion

        #region Helper methods

        private int ReadIntFromDisk(string key)
        {
            return (int)PlayerPrefsHelper.GetLong(key);
        }

        private void SaveIntToDisk(string key, int value)
        {
            PlayerPrefsHelper.SetLong(key, value);
        }

        #endregion
    }
}
