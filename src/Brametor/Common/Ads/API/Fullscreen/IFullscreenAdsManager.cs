/*
 * Common fullscreen manager contract: lifecycle and click events, plus an explicit StartLoading
 * call.
 */
namespace Brametor.Common.Ads.API.Fullscreen
{
    public interface IFullscreenAdsManager : IAdLifecycleProvider, IAdClickProvider
	{
        void StartLoading();
	}
}
