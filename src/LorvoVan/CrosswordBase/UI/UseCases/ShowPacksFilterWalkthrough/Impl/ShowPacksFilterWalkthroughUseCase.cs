/*
 * Decides whether to show the walkthrough for the packs filter. TryExecute shows it only once the
 * player has started at least one game and it hasn't been marked as shown, and it sets the flag
 * before showing. The flag is stored through PlayerPrefsHelper under a fixed key. Opening the
 * filter menu also sets the flag, so the walkthrough is skipped once the player has found the menu
 * alone.
 */
using Brametor.Common.UseCases.Base.Impl;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Statistics.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowPacksFilterWalkthrough.Impl {

    public class ShowPacksFilterWalkthroughUseCase : UseCaseBase {

        public const string showPacksFilterWalkthroughShown = "mobi.lorvovan.crossword.ShowPacksFilterWalkthroughShown";

        private bool alreadyShown {
            get { return PlayerPrefsHelper.GetBool(showPacksFilterWalkthroughShown); }
            set { PlayerPrefsHelper.SetBool(showPacksFilterWalkthroughShown, value); }
        }

        private readonly ICrosswordGameStatistics statistics;
        private readonly IShowPacksFilterWalkthroughUseCaseOutputPort outputPort;

        public ShowPacksFilterWalkthroughUseCase(ICrosswordGameStatistics statistics, IShowPacksFilterWalkthroughUseCaseOutputPort outputPort) {
            this.statistics = statistics;
            this.outputPort = outputPort;
        }

        public bool TryExecute() {

            int startedGames = statistics.StartedGames;
            bool startedAtLeastOneGame = startedGames >= 1;

            // Example: with 0 started games nothing happens; with 1 or more and the flag unset,
            // the flag is set and the walkthrough is shown.
            bool tutorialCanShow = startedAtLeastOneGame && !alreadyShown;

            if (tutorialCanShow) {
                alreadyShown = true;
                outputPort.ShowPacksFilterWalkthrough();
            }

            // Tells the caller whether the walkthrough was shown on this call.
            return tutorialCanShow;
        }

        public void NotifyShowPacksFilterMenuOpened() {
            alreadyShown = true;
        }
    }
}
