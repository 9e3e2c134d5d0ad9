/*
 * Background-music manager that starts in the allowed state and does nothing when the allowance
 * changes, giving callers a working IBackgroundMusicManager that changes no audio.
 */
using Brametor.Common.Ads.API;

namespace Brametor.Common.Audio.Impl.Null
{
    public class NullBackgroundMusicManager : BackgroundMusicManagerBase
    {
        public NullBackgroundMusicManager() : base (true)
        {
        }

        public override void AllowBackgroundMusic()
        {
        }

        public override void DisallowBackgroundMusic()
        {
        }
    }
}
