using Brametor.Common.Ads.API.Fullscreen.Managers;

namespace Brametor.Common.Ads.API.Fullscreen.Interstitial.Managers
{
    /// <summary>
    /// An interstitial or video slot that the ads manager sets up and releases.
    /// </summary>
    public interface IManageableInterstitialAdsManager : IInterstitialAdsManager, IManageableFullscreenAdsManager
    {
    }
}
