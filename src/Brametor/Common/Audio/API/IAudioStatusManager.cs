/*
 * Sets audio on or off; the saveToDisk parameter defaults to true.
 */
namespace Brametor.Common.Audio.API
{
    public interface IAudioStatusManager : IAudioStatusProvider
    {
        void SetAudioEnabled(bool audioEnabled, bool saveToDisk = true);
    }
}
