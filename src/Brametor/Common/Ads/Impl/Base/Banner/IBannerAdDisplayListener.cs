/*
 * Banner network callbacks for load, error and click, exposed as events.
 */
using System;

namespace Brametor.Common.Ads.Impl.Base.Banner
{
    public interface IBannerAdDisplayListener
	{
		event EventHandler BannerLoaded;
		event EventHandler BannerError;
		event EventHandler BannerClicked;
	}
}
