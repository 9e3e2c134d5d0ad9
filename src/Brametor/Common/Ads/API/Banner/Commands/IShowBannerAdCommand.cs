/*
 * Banner show command that carries its options and is started with a flag saying whether a load is
 * needed first; it raises Shown with event data, or FailedToShow.
 */
using System;
using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.API.Banner.Commands
{
    public interface IShowBannerAdCommand : IAdCommand
	{
        void Start(bool requiresLoad);

        event EventHandler<ShownBannerAdEventArgs> Shown;
		event EventHandler FailedToShow;

        BannerShowOptions Options { get; }
	}
}
