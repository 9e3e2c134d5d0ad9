/*
 * Ads manager with an explicit Start call for its owner to make.
 */
namespace Brametor.Common.Ads.API.Managers
{
    public interface IManageableAdsManager : IAdsManager
    {
        void Start();
    }
}
