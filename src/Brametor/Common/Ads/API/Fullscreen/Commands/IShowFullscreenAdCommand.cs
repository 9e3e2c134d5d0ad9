/*
 * Fullscreen show command that carries its show options; after Start, it raises Shown or
 * FailedToShow.
 */
using System;

using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.API.Fullscreen.Commands
{
	public interface IShowFullscreenAdCommand : IAdCommand
	{
        void Start();

        event EventHandler Shown;
        event EventHandler FailedToShow;

        FullscreenAdShowOptions Options { get; }
	}
}
