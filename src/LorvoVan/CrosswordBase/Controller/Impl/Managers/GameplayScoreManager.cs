/*
 * Adds points to a game's score and raises ScoreChanged after each addition: 10 for the first fill
 * of a correct entry, and a time bonus when the game is completed. The score is stored on the
 * scorable game itself; the CrosswordGameScore built from it is what the event and CurrentScore
 * hand out.
 */
using System;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Controller.API.Score;
using LorvoVan.CrosswordBase.Controller.Impl.Score;

namespace LorvoVan.CrosswordBase.Controller.Impl.Managers
{
	public class GameplayScoreManager
	{

		readonly IScorableGame scorableGame;
		readonly CrosswordGameScore currentGameScore;

		const int CorrectEntryScore = 10;
		const int MaxBonusPeriodInMinutes = 45;

        public GameplayScoreManager(IScorableGame scorableGame)
        {
            if (scorableGame == null) {throw new ArgumentNullException("scorableGame");}

			this.scorableGame = scorableGame;
			this.currentGameScore = new CrosswordGameScore(scorableGame);
        }

		public event EventHandler<GameplayScoreEventArgs> ScoreChanged;
		protected void OnScoreChanged(GameplayScoreEventArgs e)
		{
			var handler = this.ScoreChanged;
			if(handler != null)
			{
				handler(this, e);
			}
		}

        /// <summary>
        /// Only an entry's first fill scores: a fill count of 1 or less adds 10 points, larger
        /// counts add nothing.
        /// </summary>
        public void NotifyCorrectEntrySet(int fillCount)
		{
            bool wasFilledBefore = fillCount > 1;
            if(wasFilledBefore == false)
            {
                AddScore(CorrectEntryScore);
            }
		}

        /// <summary>
        /// Bonus is 10 points per minute under 45, less one minute per error, halved when error
        /// display is on. Example: 20 minutes and 5 errors give 25 minus 5, which is 20, times 10
        /// for 200, or 100 with errors shown. 45 minutes or more gives no bonus.
        /// </summary>
        public void NotifyGameCompleted(int totalMinutes, int totalErrors, bool showErrorsEnabled, bool bonusAllowed)
        {
            if (bonusAllowed)
            {
                var timeBasedPoints = Math.Max(0, MaxBonusPeriodInMinutes - totalMinutes);
                var pointsAfterErrors = Math.Max(0, timeBasedPoints - totalErrors);
                var rawBonus = pointsAfterErrors * CorrectEntryScore;
                // Integer division rounds an odd bonus down.
                var bonusPoints = showErrorsEnabled ? rawBonus / 2:  rawBonus;
                // BonusPoints is set, and the event raised, only when the bonus is above zero.
                if (bonusPoints > 0)
                {
                    currentGameScore.BonusPoints = bonusPoints;
                    AddScore(bonusPoints);
                }
            }
        }

		public ICrosswordGameScore CurrentScore
		{
			get
			{
				return currentGameScore;
			}
		}
			
		/// <summary>
		/// Changes the game's stored score and then reports the amount added, together with the
		/// score object.
		/// </summary>
		void AddScore(int amount)
		{
			scorableGame.Score += amount;
			OnScoreChanged(new GameplayScoreEventArgs(currentGameScore, amount));
		}
	}

	public class GameplayScoreEventArgs : EventArgs
	{
		public readonly ICrosswordGameScore NewScore;
		public readonly int ChangeAmout;

		public GameplayScoreEventArgs(ICrosswordGameScore newScore, int changeAmout)
		{
			this.NewScore = newScore;
			this.ChangeAmout = changeAmout;
		}
	}
}
