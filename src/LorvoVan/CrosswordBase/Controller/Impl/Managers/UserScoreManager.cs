/*
 * Keeps a running score total on the user object passed in: reads go straight through to it, and
 * each change adds a signed amount to it.
 */
using System;
using LorvoVan.CrosswordBase.Controller.Managers.API;
using LorvoVan.CrosswordBase.Model.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Managers
{
    public class UserScoreManager : IUserScoreManager
    {
        private readonly IScorableUser scorableUser;

        public int TotalScore { get { return scorableUser.TotalScore; } }

        public UserScoreManager(IScorableUser scorableUser)
        {
            if (scorableUser == null)
            {
                throw new ArgumentNullException("scorableUser");
            }
            this.scorableUser = scorableUser;
        }

        /// <summary>
        /// The amount is added as given with no bounds check, so a negative value lowers the total,
        /// e.g. 50 with amount -20 leaves 30.
        /// </summary>
        public void NotifyScoreChange(int amount)
        {
            scorableUser.TotalScore += amount;
        }
    }
}
