/*
 * Interstitial variant of the fullscreen manager. Show wraps the options and an optional callback
 * into a command from the subclass factory and passes it to the base Show. ExecuteAdCommand routes
 * each dequeued command to the base show or load execution.
 */
using System;

using Brametor.Common.Ads.API.Commands;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Interstitial.Managers;
using Brametor.Common.Ads.Impl.Base.Fullscreen;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial
{
	public abstract class InterstitialAdsManagerBase : FullscreenAdsManagerBase, IInterstitialAdsManager, IManageableInterstitialAdsManager
	{
		public void Show(FullscreenAdShowOptions options, Action shown = null)
		{
			Show(MakeShowFullscreenAdCommand(options, shown));
		}

		protected abstract IShowFullscreenAdCommand MakeShowFullscreenAdCommand(FullscreenAdShowOptions options, Action shown);
		
		#region Implementation of IManageableFullscreenAdsManager

		/// <summary>
		/// Show commands are tested first, so a command implementing both interfaces runs as a
		/// show. A command that is neither throws InvalidOperationException inside the queue run.
		/// </summary>
		protected override void ExecuteAdCommand(IAdCommand adCommand)
		{
			var showFullscreenAdCommand = adCommand as IShowFullscreenAdCommand;
			if (showFullscreenAdCommand != null)
			{
				ExecuteShowFullscreenAdCommand(showFullscreenAdCommand);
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
