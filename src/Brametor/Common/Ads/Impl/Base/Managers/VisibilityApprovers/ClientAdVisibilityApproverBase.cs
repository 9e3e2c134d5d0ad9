/*
 * Approver that starts out refusing ads and lets subclasses switch the flag through Update, which
 * forwards to SetCanShowAds, force option included.
 */
namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
	public abstract class ClientAdVisibilityApproverBase : AdVisibilityApproverBase
	{
		protected ClientAdVisibilityApproverBase() : base(false)
		{
			// Important!
			// CanShowAds = false => NO ADS by default.
		}

		protected void Update(bool shouldShowAd, bool force=false)
		{
			SetCanShowAds(shouldShowAd, force);
		}
	}
}
