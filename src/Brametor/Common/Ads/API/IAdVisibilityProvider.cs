/*
 * Visibility state, with WillShow and Shown carrying event data and Hidden carrying none.
 */
using System;

namespace Brametor.Common.Ads.API
{
	public interface IAdVisibilityProvider
	{
		bool IsVisible { get; }

		event EventHandler<AdVisibilityEventArgs> WillShow;
		event EventHandler<AdVisibilityEventArgs> Shown;
		event EventHandler Hidden;
	}
}
