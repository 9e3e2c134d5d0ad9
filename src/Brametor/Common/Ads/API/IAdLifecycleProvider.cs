/*
 * Adds load state, and events for load and show failures, to the visibility events.
 */
using System;

namespace Brametor.Common.Ads.API
{
	public interface IAdLifecycleProvider : IAdVisibilityProvider
	{
		bool IsLoaded { get; }

		event EventHandler Loaded;
		event EventHandler FailedToLoad;
		event EventHandler FailedToShow;
	}
}
