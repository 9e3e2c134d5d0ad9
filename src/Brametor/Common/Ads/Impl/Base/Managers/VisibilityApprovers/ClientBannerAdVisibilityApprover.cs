/*
 * Records the latest banner show or hide command and sets CanShowAds to true or false to match, so
 * a Changed listener can read which command to run.
 */
using Brametor.Common.Ads.API.Banner.Commands;

namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
	public class ClientBannerAdVisibilityApprover : ClientAdVisibilityApproverBase
	{
		public ClientBannerAdVisibilityApprover()
		{
		}
		
		public IShowBannerAdCommand LastShowBannerAdCommand { get; private set; }

		public IHideBannerAdCommand LastHideBannerAdCommand { get; private set; }

		public void ShowBannerAdRequested(IShowBannerAdCommand showBannerAdCommand, bool force=false)
		{
			LastShowBannerAdCommand = showBannerAdCommand;
			Update(true, force);
		}

		/// <summary>
		/// Hide is never forced, so a second hide while the flag is already false raises no Changed
		/// even though the stored command is replaced.
		/// </summary>
		public void HideBannerAdRequested(IHideBannerAdCommand hideBannerAdCommand)
		{
			LastHideBannerAdCommand = hideBannerAdCommand;
			Update(false);
		}
	}
}
