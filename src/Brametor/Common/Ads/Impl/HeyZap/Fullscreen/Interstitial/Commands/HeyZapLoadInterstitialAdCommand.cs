/*
 * Interstitial form of the HeyZap load command. Start leads to HZInterstitialAd.Fetch, and the
 * injected listener's available or fetch-failed event completes the command.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands
{
	using Heyzap;
	using Brametor.Common.Ads.Impl.Base.Fullscreen;
	using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands;
	using System;
	
	public class HeyZapLoadInterstitialAdCommand : HeyZapLoadFullscreenAdCommand
	{
		#region creation..

		public HeyZapLoadInterstitialAdCommand(IFullscreenAdDisplayListener listener)
			: base(listener)
		{
			
		}

		#endregion //..creation
		
		#region HeyZapLoadAdCommand..

		protected override void Fetch()
        {
            HZInterstitialAd.Fetch();
        }

		#endregion //..HeyZapLoadAdCommand


		#region Object overrides..

		public override string ToString()
		{
			// Returns the same fixed text for every instance; the format string has no
			// placeholders.
			return string.Format("[HeyZapLoadInterstitialAdCommand: ]");
		}

		#endregion //..Object overrides
	}
}
