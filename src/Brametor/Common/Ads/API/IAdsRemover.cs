/*
 * Exposes a single action, RemoveAds.
 */
namespace Brametor.Common.Ads.API
{
    public interface IAdsRemover
    {
        void RemoveAds();
    }
}
