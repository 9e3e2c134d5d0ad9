/*
 * Fullscreen network callbacks exposed as events: availability, fetch and show failures, show and
 * hide, clicks, and audio start and finish.
 */
using System;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen
{
    public interface IFullscreenAdDisplayListener
	{
		event EventHandler Available;
		event EventHandler FetchFailed;
		event EventHandler ShowFailed;
		event EventHandler Shown;
		event EventHandler Hidden;
		event EventHandler Clicked;
		event EventHandler AudioStarting;
		event EventHandler AudioFinished;
	}
}
