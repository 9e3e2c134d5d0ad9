/*
 * Destroys the HeyZap banner and finishes in the same call. It needs no listener events, since
 * nothing is awaited after the destroy call.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner.Commands
{
	using Heyzap;
	using Brametor.Common.Ads.API.Banner.Commands;
	using System;
	
	public class HeyZapDestroyBannerAdCommand : HeyZapBannerAdCommandBase, IDestroyBannerAdCommand
	{
		protected override bool RequiresAdDisplayListenerEvents { get { return false; } }
		
		#region IDestroyBannerAdCommand..

		public void Start()
		{
			NotifyStart();
			HZBannerAd.Destroy();

			OnFinished(EventArgs.Empty);
		}

		#endregion //..IDestroyBannerAdCommand
	}
}
