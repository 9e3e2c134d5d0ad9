/*
 * Rating or feedback use case with start, stop, event registration and a post-game WillExecute
 * flag.
 */
using Brametor.Common.UseCases.Base.API;

namespace Brametor.Common.UseCases.AskUserRatingOrFeedback.API
{
    public interface IAskUserRatingOrFeedbackUseCase : IUseCaseInputPort, IPostGameCompletedUseCase
    {
        void Start();
        void Stop();
    }
}
