/*
 * Banner manager with a Setup that takes a visibility approver, and a matching Release.
 */
using Brametor.Common.Ads.API.Managers;

namespace Brametor.Common.Ads.API.Banner.Managers
{
    public interface IManageableBannerAdsManager : IBannerAdsManager
    {
        void Setup(IAdVisibilityApprover approver);
        void Release();
    }
}
