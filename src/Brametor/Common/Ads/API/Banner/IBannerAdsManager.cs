/*
 * Public banner API: show with options and an optional shown callback, hide, and observe loading,
 * visibility and clicks.
 */
using System;

namespace Brametor.Common.Ads.API.Banner
{
    public interface IBannerAdsManager : IBannerAdLifecycleProvider, IAdClickProvider, IAdLifecycleProvider, IAdVisibilityProvider
	{
        void Show(BannerShowOptions options, Action<ShownBannerAdEventArgs> shown = null);
        void Hide();
	}
}
