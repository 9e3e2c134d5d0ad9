/*
 * Rewarded manager whose Show reports a Skipped or Completed result, with a separate callback for
 * a failure to show.
 */
using System;

namespace Brametor.Common.Ads.API.Fullscreen.Rewarded
{
    public interface IRewardedInterstitialAdsManager : IFullscreenAdsManager
	{
        void Show(FullscreenAdShowOptions options, Action<RewardedInterstitialAdResult> shown, Action failedToShow);
	}

    public enum RewardedInterstitialAdResult
	{
        Skipped,
        Completed
	}
}
