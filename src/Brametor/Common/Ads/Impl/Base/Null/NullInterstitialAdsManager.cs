/*
 * Interstitial manager that does nothing: every method is empty, IsLoaded and IsVisible always
 * read false, and this class raises none of its events. It is also the base of the null video and
 * rewarded managers, which inherit all of this behaviour.
 */
namespace Brametor.Common.Ads.Impl.Base.Null
{
	using Brametor.Common.Ads.API.Fullscreen;
	using Brametor.Common.Ads.API.Fullscreen.Interstitial;
	using Brametor.Common.Ads.API.Fullscreen.Interstitial.Managers;
	using Brametor.Common.Ads.API.Fullscreen.Managers;
	using System;

	public class NullInterstitialAdsManager : IManageableInterstitialAdsManager
    {
        public void Setup()
        {
            // Do nothing.
        }

        public void Release()
        {
            // Do nothing.
        }

        /// <summary>
        /// No load is started, so Loaded and FailedToLoad both stay silent and IsLoaded stays
        /// false.
        /// </summary>
        public void StartLoading()
        {
            // Do nothing.
        }

        /// <summary>
        /// Neither shown nor any visibility event fires.
        /// </summary>
        public void Show(FullscreenAdShowOptions options, Action shown = null)
        {
            // Do nothing.
        }

        public void Hide()
        {
            // Do nothing.
        }

        public event EventHandler Loaded;

        public bool IsLoaded { get { return false; } }

        public event EventHandler FailedToLoad;

        public event EventHandler<API.AdVisibilityEventArgs> WillShow;

        public event EventHandler<API.AdVisibilityEventArgs> Shown;

        public event EventHandler FailedToShow;

        public event EventHandler Hidden;

        public bool IsVisible { get { return false; } }

        public event EventHandler AdClicked;

        public event EventHandler AudioStarting;

        public event EventHandler AudioFinished;
	}
}
