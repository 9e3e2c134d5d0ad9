/*
 * Reports whether ads are removed, with an event raised when that happens.
 */
using System;

namespace Brametor.Common.Ads.API
{
    public interface IAdsStateProvider
    {
        bool IsAdsRemoved { get; }

        event EventHandler AdsRemoved;
    }
}
