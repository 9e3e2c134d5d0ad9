/*
 * Analytics input port; callers pass a PuzzleGameplayInfo when a puzzle starts and again when it
 * completes.
 */
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.UI.UseCases.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API {

    public interface IGameplayAnalyticsUseCase : IUseCaseInputPort {

        void LogPuzzleStarted(PuzzleGameplayInfo puzzleInfo);
        void LogPuzzleCompleted(PuzzleGameplayInfo puzzleInfo);

    }

}
