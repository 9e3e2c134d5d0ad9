/*
 * Read-only view of whether audio is enabled.
 */
namespace Brametor.Common.Audio.API
{
    public interface IAudioStatusProvider
    {
        bool AudioEnabled { get; }
    }
}
