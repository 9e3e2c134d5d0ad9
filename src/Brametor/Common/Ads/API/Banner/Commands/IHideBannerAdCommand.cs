/*
 * Banner hide command that can also be cancelled, and that raises Hidden besides the inherited
 * Finished event.
 */
using System;
using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.API.Banner.Commands
{
    public interface IHideBannerAdCommand : IAdCommand
	{
        void Start();
        void Cancel();

		event EventHandler Hidden;
	}
}
