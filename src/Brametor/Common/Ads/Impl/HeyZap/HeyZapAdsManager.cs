/*
 * Abstract base for an app's ads manager backed by HeyZap. It forwards the banner, interstitial,
 * video, rewarded and native network managers to the shared base and maps the base's start, stop
 * and back-button hooks onto the HeyZap SDK. Subclasses only provide the publisher id.
 */
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Banner.Managers;
using Brametor.Common.Ads.API.Fullscreen.Interstitial.Managers;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Ads.Impl.Native;
using System.Collections.Generic;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap
{
    public abstract class HeyZapAdsManager : AdsManagerBase
    {
        protected abstract string PublisherId { get; }

        protected HeyZapAdsManager(IAdsStateProvider adsStateProvider, IBackgroundMusicManager backgroundMusicManager, 
            IManageableBannerAdsManager bannerAdsManager, IManageableInterstitialAdsManager interstitialAdsManager, 
            IManageableInterstitialAdsManager videoAdsManager, IManageableRewardedInterstitialAdsManager rewardedAdsManager,
            IList<INativeAdNetworkManager> nativeAdNetworks)
            : base(adsStateProvider, backgroundMusicManager, bannerAdsManager, interstitialAdsManager, videoAdsManager,
                rewardedAdsManager, nativeAdNetworks)
        {
        }

        protected override void StartAdFramework()
        {
            // Automatic fetching is turned off, so ads are fetched through the Fetch calls in the
            // load commands.
            HeyzapAds.Start(PublisherId, HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
            HeyzapAds.HideDebugLogs();
        }

        protected override void StopAdFramework()
        {
            HeyzapAds.PauseExpensiveWork();
        }

        public override bool OnBackPressed()
        {
            // Returns the SDK's result unchanged.
            return HeyzapAds.OnBackPressed();
        }
    }
}
