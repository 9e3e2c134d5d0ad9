/*
 * A single event raised when an ad is clicked.
 */
using System;

namespace Brametor.Common.Ads.API
{
    public interface IAdClickProvider
    {
        event EventHandler AdClicked;
    }
}
