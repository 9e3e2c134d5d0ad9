/*
 * Analytics port with a single call that reports a completed puzzle.
 */
namespace LorvoVan.CrosswordBase.UseCases.UserAnalytics.API {

    public interface IUserAnalyticsUseCase {

        void NotifyPuzzleCompleted();

    }

}
