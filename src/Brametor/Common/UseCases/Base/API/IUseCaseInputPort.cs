/*
 * Register and unregister pair for a use case's event subscriptions.
 */
namespace Brametor.Common.UseCases.Base.API
{
    public interface IUseCaseInputPort
    {
        void RegisterForEvents();
        void UnregisterForEvents();
    }
}
