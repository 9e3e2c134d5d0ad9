/*
 * Rate-to-earn use case with start, stop, event registration and a WillExecute flag.
 */
using Brametor.Common.UseCases.Base.API;

namespace Brametor.Common.UseCases.RateAppToEarnItems.API
{
    public interface IRateAppToEarnItemsUseCase : IUseCaseInputPort, IPostGameCompletedUseCase
    {
        void Start();
        void Stop();
    }
}
