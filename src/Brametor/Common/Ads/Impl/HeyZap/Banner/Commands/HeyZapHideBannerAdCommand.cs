/*
 * Hides the HeyZap banner and completes in the same call, with no listener events awaited.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner.Commands
{
	using Heyzap;
	using Brametor.Common.Ads.API.Banner.Commands;
	using System;
	
	public class HeyZapHideBannerAdCommand : HeyZapBannerAdCommandBase, IHideBannerAdCommand
	{
		protected override bool RequiresAdDisplayListenerEvents { get { return false; } }
		
		#region IHideBannerAdCommand..

		public void Start()
		{
			NotifyStart();
			HZBannerAd.Hide();

			// Hidden fires before Finished, so Hidden handlers run before completion is announced.
			OnHidden(EventArgs.Empty);
			OnFinished(EventArgs.Empty);
		}

		/// <summary>
		/// Finishes without hiding anything and without raising Hidden.
		/// </summary>
		public void Cancel()
		{
			OnFinished(EventArgs.Empty);
		}

		public event EventHandler Hidden;

		protected void OnHidden(EventArgs e)
		{
			var handler = Hidden;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion //..IHideBannerAdCommand
	}
}
