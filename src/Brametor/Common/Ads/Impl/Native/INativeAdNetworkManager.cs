/*
 * Native-side ad network hook that turns ad sound on or off.
 */
namespace Brametor.Common.Ads.Impl.Native
{
    public interface INativeAdNetworkManager
	{
		void SetSoundEnabled(bool enabled);
	}
}
