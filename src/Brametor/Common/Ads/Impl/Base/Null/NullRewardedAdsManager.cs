/*
 * Rewarded variant of the null interstitial manager. Its added Show overload calls neither shown
 * nor failedToShow, so a caller waiting for a reward result is never answered.
 */
namespace Brametor.Common.Ads.Impl.Base.Null
{
	using Brametor.Common.Ads.API.Fullscreen;
	using Brametor.Common.Ads.API.Fullscreen.Rewarded;
	using Brametor.Common.Ads.API.Fullscreen.Rewarded.Managers;
	using System;

	public class NullRewardedAdsManager : NullInterstitialAdsManager, IManageableRewardedInterstitialAdsManager
	{
		public void Show(FullscreenAdShowOptions options, Action<RewardedInterstitialAdResult> shown, Action failedToShow)
		{
			// Do nothing.
		}
	}
}
