/*
 * Fullscreen load command: Start begins loading, and Loaded or FailedToLoad reports the outcome.
 */
using System;

using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.API.Fullscreen.Commands
{
    public interface ILoadFullscreenAdCommand : IAdCommand
	{
        void Start();

        event EventHandler Loaded;
        event EventHandler FailedToLoad;
	}
}
