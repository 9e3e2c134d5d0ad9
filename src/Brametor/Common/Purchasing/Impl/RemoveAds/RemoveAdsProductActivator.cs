/*
 * Activating the remove-ads product forwards a single call to the injected IAdsRemover, with no
 * other state or checks.
 */
using Brametor.Common.Purchasing.API.RemoveAds;
using Brametor.Common.Ads.API;

namespace Brametor.Common.Purchasing.Impl.RemoveAds
{
    public class RemoveAdsProductActivator : IRemoveAdsProductActivator
    {
        private readonly IAdsRemover adsRemover;

        public RemoveAdsProductActivator(IAdsRemover adsRemover)
        {
            this.adsRemover = adsRemover;
        }

        public void Activate()
        {
            adsRemover.RemoveAds();
        }
    }
}
