/*
 * Setup and Release pair for fullscreen managers, which also expose ad audio events.
 */
namespace Brametor.Common.Ads.API.Fullscreen.Managers
{
    public interface IManageableFullscreenAdsManager : IAdAudioEventsProvider
    {
        void Setup();
        void Release();
    }
}
