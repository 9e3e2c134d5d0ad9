/*
 * Plugs HeyZap rewarded ads into the shared rewarded manager base. The listener singleton is
 * exposed in two ways: as the generic listener the base uses, and through the private
 * displayListener property typed as the rewarded listener, which the commands need so they can
 * subscribe to Completed and Skipped. Availability requires both the base state and the
 * incentivized SDK.
 */
using System;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.API.Fullscreen.Rewarded;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Commands;
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Rewarded.Commands;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Rewarded
{
    public class HeyZapRewardedInterstitialAdsManager : RewardedInterstitialAdsManagerBase
    {
        protected override IFullscreenAdDisplayListener InterstitialAdDisplayListener
        {
            get
            {
                return displayListener;
            }
        }

        public override bool IsLoaded
        {
            get
            {
                return base.IsLoaded && HZIncentivizedAd.IsAvailable();
            }
        }

        protected override bool LogEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Typed as the rewarded interface so that the show and load commands accept it; the
        /// base-facing property above returns this same object.
        /// </summary>
        private IRewardedInterstitialAdDisplayListener displayListener
        {
            get
            {
                return HeyZapRewardedInterstitialAdDisplayListener.Instance;
            }
        }

        protected override IShowRewardedInterstitialAdCommand MakeShowRewardedInterstitialAdCommand(FullscreenAdShowOptions options, Action<RewardedInterstitialAdResult> shown, Action failedToShow)
        {
            return new HeyZapShowRewardedInterstitialAdCommand(options, shown, failedToShow, displayListener);
        }

        protected override ILoadFullscreenAdCommand MakeLoadFullscreenAdCommand()
        {
            return new HeyZapLoadRewardedInterstitialAdCommand(displayListener);
        }
    }
}
