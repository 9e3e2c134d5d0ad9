/*
 * Configures the HeyZap-based ads manager for this game. The constructor hands the state provider,
 * music manager and every banner, interstitial, video, rewarded and native-network manager
 * unchanged to the base class. The class itself adds the publisher ID and a way to open the SDK's
 * mediation test suite.
 */
using System.Collections.Generic;
using Heyzap;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Banner.Managers;
using Brametor.Common.Ads.API.Fullscreen.Interstitial.Managers;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Managers;
using Brametor.Common.Ads.Impl.HeyZap;
using Brametor.Common.Ads.Impl.Native;

namespace LorvoVan.BrametorCrossword.Ads {
    public class RCHeyZapAdsManager : HeyZapAdsManager {
        /// <summary>
        /// The interstitial and video managers share one interface type, so only their position in
        /// the call tells them apart; swapping the two arguments still compiles.
        /// </summary>
        public RCHeyZapAdsManager (IAdsStateProvider adsStateProvider,
            IBackgroundMusicManager backgroundMusicManager,
            IManageableBannerAdsManager bannerAdsManager,
            IManageableInterstitialAdsManager interstitialAdsManager,
            IManageableInterstitialAdsManager videoAdsManager,
            IManageableRewardedInterstitialAdsManager rewardedAdsManager,
            IList<INativeAdNetworkManager> nativeAdNetworks) : base (adsStateProvider, backgroundMusicManager,
            bannerAdsManager, interstitialAdsManager, videoAdsManager, rewardedAdsManager, nativeAdNetworks) {}
        protected override string PublisherId => "YOUR_HEYZAP_PUBLISHER_ID";

        /// <summary>
        /// Opens HeyZap's mediation test suite through the SDK's static HeyzapAds entry point.
        /// </summary>
        private void ShowMediationTestSuite () =>
            HeyzapAds.ShowMediationTestSuite();
    }
}
