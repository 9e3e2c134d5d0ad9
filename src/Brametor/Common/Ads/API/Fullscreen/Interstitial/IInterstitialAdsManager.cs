/*
 * Interstitial manager whose Show takes options and an optional shown callback.
 */
using System;

namespace Brametor.Common.Ads.API.Fullscreen.Interstitial
{
    public interface IInterstitialAdsManager : IFullscreenAdsManager
	{
        void Show(FullscreenAdShowOptions options, Action shown = null);
	}
}
