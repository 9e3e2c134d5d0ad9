/*
 * Splits a game's score into a bonus part, which the caller sets, and a raw part worked out from
 * the game's stored score. With a score of 120 and BonusPoints 20, RawPoints is 100 and
 * TotalPoints stays 120.
 */
using LorvoVan.CrosswordBase.Controller.API.Score;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Score
{
    public class CrosswordGameScore : ICrosswordGameScore
    {
        private readonly IScorableGame scorableGame;

        public CrosswordGameScore(IScorableGame scorableGame)
        {
            this.scorableGame = scorableGame;
        }

        public int BonusPoints { get; set; }

        /// <summary>
        /// Derived on each read, so changing BonusPoints moves points between raw and bonus without
        /// changing the total.
        /// </summary>
        public int RawPoints { get { return TotalPoints - BonusPoints; } }

        public int TotalPoints { get { return scorableGame.Score; } }

        public override string ToString()
        {
            return string.Format("[CrosswordGameScore: BonusPoints={0}, RawPoints={1}, TotalPoints={2}]", BonusPoints, RawPoints, TotalPoints);
        }
    }
}
