/*
 * Stores the latest fullscreen show request and sets CanShowAds to true. Nothing here sets the
 * flag back to false, so repeat requests raise Changed only when force is passed.
 */
using Brametor.Common.Ads.API.Fullscreen.Commands;

namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
	public class ClientInterstitialAdVisibilityApprover : ClientAdVisibilityApproverBase
	{
		public ClientInterstitialAdVisibilityApprover()
		{
		}
		
		public IShowFullscreenAdCommand LastShowFullscreenAdCommand { get; private set; }

		public void ShowInterstitialAdRequested(IShowFullscreenAdCommand showFullscreenAdCommand, bool force=false)
		{
			LastShowFullscreenAdCommand = showFullscreenAdCommand;
			
			Update(true, force);
		}
	}
}
