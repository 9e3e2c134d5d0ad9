/*
 * Top-level ads facade that exposes the ads-removed state, one manager per ad format,
 * fullscreen-wide visibility and click events, back-button handling and sound control.
 * Interstitial and Video share the same interface type, so they differ only in the instance behind
 * each one.
 */
using Brametor.Common.Ads.API.Banner;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Rewarded;

namespace Brametor.Common.Ads.API
{
    public interface IAdsManager : IAdBackButtonHandler, IAdOptionsManager
	{
        IAdsStateProvider State { get; }

        IBannerAdsManager Banner { get; }
        IInterstitialAdsManager Interstitial { get; }
        IInterstitialAdsManager Video { get; }
        IRewardedInterstitialAdsManager Rewarded { get; }

		IAdVisibilityProvider FullscreenAdVisibility { get; }
		IAdClickProvider FullscreenAdClicks { get; }
	}
}
