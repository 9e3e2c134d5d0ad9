/*
 * Banner manager that accepts every call and does nothing: Setup, Release, Show and Hide are
 * empty, IsLoaded and IsVisible always read false, and CurrentBannerDimensions is always null.
 */
namespace Brametor.Common.Ads.Impl.Base.Null
{
	using Brametor.Common.Ads.API;
	using Brametor.Common.Ads.API.Banner;
	using Brametor.Common.Ads.API.Banner.Managers;
	using Brametor.Common.Ads.API.Managers;
    using System;
    using UnityEngine;

    public class NullBannerAdsManager : IManageableBannerAdsManager
    {
        public void Setup(IAdVisibilityApprover approver)
        {
            // Do nothing.
        }

        public void Release()
        {
            // Do nothing.
        }

        /// <summary>
        /// The shown callback is never invoked, so a caller waiting on it gets no answer.
        /// </summary>
        public void Show(BannerShowOptions options, Action<ShownBannerAdEventArgs> shown = null)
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

        public event EventHandler<AdVisibilityEventArgs> WillShow;

        public event EventHandler<AdVisibilityEventArgs> Shown;

        public event EventHandler FailedToShow;

        public event EventHandler Hidden;

        public bool IsVisible { get { return false; } }

        /// <summary>
        /// Null rather than an empty Rect, so callers can tell that no banner has any size.
        /// </summary>
        public Rect? CurrentBannerDimensions { get { return null; } }

        public event EventHandler AdClicked;
    }
}
