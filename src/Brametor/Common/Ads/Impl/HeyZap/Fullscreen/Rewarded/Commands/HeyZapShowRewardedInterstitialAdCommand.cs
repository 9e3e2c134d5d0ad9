/*
 * Shows a HeyZap rewarded ad and reports whether the user watched it to the end. Showing sends the
 * request's tag to the incentivized SDK. The generic shown notification is ignored; instead, the
 * command listens to the rewarded listener's Completed and Skipped events and passes the matching
 * result to the shown callback before finishing. A failed show calls the failure callback and
 * finishes. The two extra handlers are added after the base registration and removed after the
 * base unregistration, so the command hears rewarded results only while it is registered.
 */
using System;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Rewarded;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Commands;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Rewarded.Commands
{
    public class HeyZapShowRewardedInterstitialAdCommand : HeyZapShowFullscreenAdCommand,
        IShowRewardedInterstitialAdCommand
    {
        /// <summary>
        /// Lock object guarding the completed and skipped handlers, so two results arriving on
        /// different threads run one after the other for this command.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly Action<RewardedInterstitialAdResult> shown;
        private readonly Action failedToShow;
        private readonly IRewardedInterstitialAdDisplayListener rewardedAdsListener;
        private bool finished;

        public HeyZapShowRewardedInterstitialAdCommand(FullscreenAdShowOptions options,
            Action<RewardedInterstitialAdResult> shown, Action failedToShow,
            IRewardedInterstitialAdDisplayListener rewardedAdsListener)
            : base(options, rewardedAdsListener)
        {
            // The listener is required because the rewarded events are subscribed on it; a null
            // argument fails here with ArgumentNullException.
            if (rewardedAdsListener == null)
            {
                throw new ArgumentNullException("rewardedAdsListener");
            }

            this.shown = shown;
            this.failedToShow = failedToShow;
            this.rewardedAdsListener = rewardedAdsListener;
        }

        protected override void RegisterForAdDisplayListenerEvents()
        {
            base.RegisterForAdDisplayListenerEvents();

            rewardedAdsListener.RewardedVideoCompleted += RewardedVideoAdCompleted;
            rewardedAdsListener.RewardedVideoSkipped += RewardedAdVideoSkipped;
        }

        protected override void UnregisterForAdDisplayListenerEvents()
        {
            base.UnregisterForAdDisplayListenerEvents();

            rewardedAdsListener.RewardedVideoCompleted -= RewardedVideoAdCompleted;
            rewardedAdsListener.RewardedVideoSkipped -= RewardedAdVideoSkipped;
        }

        protected override void Show()
        {
            Show(GetHZIncentivizedShowOptions());
        }

        protected override void HandleFullscreenAdShown()
        {
            // We just basically do nothing here since we are actually waiting for the completion result to know the state about the ad being watched till the end.
        }

        protected override void HandleFullscreenAdFailedToShow()
        {
            // Only the failure callback runs here; the shown callback is kept for a completed or
            // skipped result.
            failedToShow.InvokeSafely();
            OnFinished(EventArgs.Empty);
        }

        private void RewardedVideoAdCompleted(object sender, EventArgs e)
        {
            lock (_syncRoot)
            {
                // The caller receives Completed before OnFinished runs; the skipped handler below
                // follows the same order with Skipped.
                shown.InvokeSafely(RewardedInterstitialAdResult.Completed);
                OnFinished(EventArgs.Empty);
                finished = true;
            }
        }

        private void RewardedAdVideoSkipped(object sender, EventArgs e)
        {
            lock (_syncRoot)
            {
                shown.InvokeSafely(RewardedInterstitialAdResult.Skipped);
                OnFinished(EventArgs.Empty);
                finished = true;
            }
        }

        private void Show(HZIncentivizedShowOptions showOptions)
        {
            HZIncentivizedAd.ShowWithOptions(showOptions);
        }

        private HZIncentivizedShowOptions GetHZIncentivizedShowOptions()
        {
            return new HZIncentivizedShowOptions { Tag = Options.Tag };
        }

        public override string ToString()
        {
            return string.Format("[HeyZapShowRewardedInterstitialAdCommand: ]");
        }
    }
}
