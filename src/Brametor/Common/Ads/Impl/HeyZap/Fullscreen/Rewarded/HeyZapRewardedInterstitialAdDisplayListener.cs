/*
 * Holds the single display listener for HeyZap rewarded ads and adds two events on top of the
 * inherited handling. Creating the static instance registers the inherited handler with the
 * incentivized SDK. State strings that the base passes on are checked here and turned into Skipped
 * or Completed events, which the show commands subscribe to.
 */
using System;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Rewarded
{
    public class HeyZapRewardedInterstitialAdDisplayListener : HeyZapFullscreenAdDisplayListenerBase,
        IRewardedInterstitialAdDisplayListener
    {
        private static readonly HeyZapRewardedInterstitialAdDisplayListener _instance = new HeyZapRewardedInterstitialAdDisplayListener();

        private HeyZapRewardedInterstitialAdDisplayListener()
        {
            HZIncentivizedAd.SetDisplayListener(HandleAdDisplayListenerEvent);
        }

        public static HeyZapRewardedInterstitialAdDisplayListener Instance
        {
            get
            {
                return _instance;
            }
        }

        public event EventHandler RewardedVideoSkipped;

        public event EventHandler RewardedVideoCompleted;

        protected void OnRewardedVideoSkipped(EventArgs e)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot leave a null to invoke; the completed raiser
            // below does the same.
            var handler = RewardedVideoSkipped;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnRewardedVideoCompleted(EventArgs e)
        {
            var handler = RewardedVideoCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void HandleExtraAdDisplayListenerEvents(string adState, string adTag)
        {
            // Only these two states raise events; any other state is ignored, and so is the tag.
            if (string.Equals(adState, "incentivized_result_incomplete"))
            {
                OnRewardedVideoSkipped(EventArgs.Empty);
            }

            if (string.Equals(adState, "incentivized_result_complete"))
            {
                OnRewardedVideoCompleted(EventArgs.Empty);
            }
        }
    }
}
