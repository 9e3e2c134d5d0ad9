/*
 * Supplies the HeyZap pieces to BannerAdsManagerBase. Each Make method returns a new show, hide or
 * destroy command. The display listener is the shared HeyZap singleton, so all commands and the
 * base see the same banner events. The visibility approver is passed straight to the base.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner
{
	using Brametor.Common.Ads.API.Banner.Commands;
	using Brametor.Common.Ads.API.Managers;
	using Brametor.Common.Ads.Impl.Base.Banner;
	using Brametor.Common.Ads.Impl.HeyZap.Banner.Commands;
    using System;

	public class HeyZapBannerAdsManager : BannerAdsManagerBase
	{
		#region creation..
		
		public HeyZapBannerAdsManager(IAdVisibilityApprover hudAdVisibilityApprover)
			:base(hudAdVisibilityApprover)
        {

		}

		#endregion //..creation


		#region BannerAdsManagerBase..

        /// <summary>
        /// options must not be null; the show command throws ArgumentNullException otherwise.
        /// </summary>
        protected override IShowBannerAdCommand MakeShowBannerAdCommand(API.Banner.BannerShowOptions options, Action<API.Banner.ShownBannerAdEventArgs> shown)
        {
            return new HeyZapShowBannerAdCommand(options, shown);
        }

        protected override IHideBannerAdCommand MakeHideBannerAdCommand()
        {
			return new HeyZapHideBannerAdCommand();
        }

        protected override IDestroyBannerAdCommand MakeDestroyBannerAdCommand()
        {
            return new HeyZapDestroyBannerAdCommand();
        }

        protected override IBannerAdDisplayListener BannerAdDisplayListener
        {
            get { return HeyZapBannerAdDisplayListener.Instance; }
        }
        #endregion //..BannerAdsManagerBase
    }
}
