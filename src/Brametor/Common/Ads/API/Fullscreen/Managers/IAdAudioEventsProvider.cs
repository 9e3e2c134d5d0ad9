/*
 * Events raised around ad audio starting and finishing.
 */
using System;

namespace Brametor.Common.Ads.API.Fullscreen.Managers
{
    public interface IAdAudioEventsProvider
	{
		event EventHandler AudioStarting;
		event EventHandler AudioFinished;
	}
}
