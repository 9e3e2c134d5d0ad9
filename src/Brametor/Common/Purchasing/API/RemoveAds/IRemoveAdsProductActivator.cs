/*
 * A single Activate call for the remove-ads product.
 */
namespace Brametor.Common.Purchasing.API.RemoveAds
{
    public interface IRemoveAdsProductActivator
    {
        void Activate();
    }
}
