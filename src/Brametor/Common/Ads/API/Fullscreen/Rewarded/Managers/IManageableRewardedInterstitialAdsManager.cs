/*
 * Rewarded manager that adds audio events and a Setup and Release pair for its owner to call.
 */
using Brametor.Common.Ads.API.Fullscreen.Managers;

namespace Brametor.Common.Ads.API.Fullscreen.Rewarded.Managers
{
    public interface IManageableRewardedInterstitialAdsManager : IRewardedInterstitialAdsManager, IAdAudioEventsProvider
    {
        void Setup();
        void Release();
    }
}
