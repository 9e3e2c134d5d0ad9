/*
 * Plays the button click sound for the UI.
 */
namespace Brametor.Common.Audio.API
{
    public interface IGUIAudioPlayer
    {
        void PlayButtonClick();
    }
}
