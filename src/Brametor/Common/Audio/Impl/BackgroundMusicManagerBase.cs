/*
 * Tracks whether background music is allowed and calls the subclass hooks only when that flag
 * actually changes. The constructor sets the initial value without calling either hook. For
 * example, a manager built with true ignores SetBackgroundMusicAllowed(true) and calls
 * DisallowBackgroundMusic once on the first false.
 */
using Brametor.Common.Ads.API;

namespace Brametor.Common.Audio.Impl
{
    public abstract class BackgroundMusicManagerBase : IBackgroundMusicManager
    {
        private bool _isAllowed;

        protected BackgroundMusicManagerBase(bool allowed)
        {
            this._isAllowed = allowed;
        }

        public void SetBackgroundMusicAllowed(bool allowed)
        {
            if (_isAllowed != allowed)
            {
                _isAllowed = allowed;
                if (_isAllowed)
                {
                    AllowBackgroundMusic();
                }
                else
                {
                    DisallowBackgroundMusic();
                }
            }
        }

        public abstract void AllowBackgroundMusic();
        public abstract void DisallowBackgroundMusic();
    }
}
