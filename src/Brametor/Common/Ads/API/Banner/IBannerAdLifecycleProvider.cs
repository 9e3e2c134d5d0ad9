/*
 * Combines lifecycle and visibility events and adds the current banner rectangle as a nullable
 * Rect.
 */
using Brametor.Common.Ads.API;
using UnityEngine;

namespace Brametor.Common.Ads.API.Banner
{
    public interface IBannerAdLifecycleProvider : IAdLifecycleProvider, IAdVisibilityProvider
	{
        Rect? CurrentBannerDimensions { get; }
	}
}
