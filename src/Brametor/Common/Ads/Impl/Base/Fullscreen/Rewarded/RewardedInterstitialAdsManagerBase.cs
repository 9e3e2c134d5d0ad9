/*
 * Rewarded variant of the fullscreen manager. Show builds a rewarded show command carrying the
 * result and failure callbacks and sends it through the base Show gate. ExecuteAdCommand routes
 * dequeued commands to the base show or load execution.
 */
using System;

using Brametor.Common.Ads.API.Commands;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.API.Fullscreen.Managers;
using Brametor.Common.Ads.API.Fullscreen.Rewarded;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Commands;
using Brametor.Common.Ads.API.Fullscreen.Rewarded.Managers;
using Brametor.Common.Ads.Impl.Base.Fullscreen;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded
{
	public abstract class RewardedInterstitialAdsManagerBase : FullscreenAdsManagerBase, IRewardedInterstitialAdsManager, IManageableRewardedInterstitialAdsManager
	{
		public void Show(FullscreenAdShowOptions options, Action<RewardedInterstitialAdResult> shown, Action failedToShow)
		{
			Show(MakeShowRewardedInterstitialAdCommand(options, shown, failedToShow));
		}

		protected abstract IShowRewardedInterstitialAdCommand MakeShowRewardedInterstitialAdCommand(FullscreenAdShowOptions options, Action<RewardedInterstitialAdResult> shown, Action failedToShow);
		
		#region Implementation of IManageableFullscreenAdsManager

		/// <summary>
		/// Only rewarded show commands are accepted for showing; a plain fullscreen show command
		/// that is not also a load command reaches the throw. A rewarded command runs through the
		/// generic show path, so its Shown, FailedToShow and Finished events drive state as for any
		/// fullscreen ad.
		/// </summary>
		protected override void ExecuteAdCommand(IAdCommand adCommand)
		{
			var showRewardedInterstitialAdCommand = adCommand as IShowRewardedInterstitialAdCommand;
			if (showRewardedInterstitialAdCommand != null)
			{
				ExecuteShowFullscreenAdCommand(showRewardedInterstitialAdCommand);
			}
			else
			{
				var loadFullscreenAdCommand = adCommand as ILoadFullscreenAdCommand;
				if (loadFullscreenAdCommand != null)
				{
					ExecuteLoadFullscreenAdCommand(loadFullscreenAdCommand);
				}
				else
				{
					throw new InvalidOperationException();
				}
			}
		}
		#endregion
	}
}
