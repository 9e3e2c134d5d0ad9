/*
 * Adds the rewarded outcome events, skipped or completed, to the fullscreen listener events.
 */
using System;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded
{
    public interface IRewardedInterstitialAdDisplayListener : IFullscreenAdDisplayListener
	{
		event EventHandler RewardedVideoSkipped;
		event EventHandler RewardedVideoCompleted;
	}
}
