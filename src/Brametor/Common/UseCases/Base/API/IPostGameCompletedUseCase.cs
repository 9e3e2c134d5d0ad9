/*
 * Post-game use case flag that tells whether it will execute.
 */
namespace Brametor.Common.UseCases.Base.API
{
    public interface IPostGameCompletedUseCase
    {
        bool WillExecute { get; }
    }
}
