/*
 * Watchdog with a millisecond interval, a Timeout callback, and Kick to reset it.
 */
using System;

namespace Brametor.Common.Watchdog.API
{
    public interface IWatchdogTimer
    {
        void Kick();

        int TimeIntervalInMilliseconds { get; set; }
        Action Timeout { get; set; }
    }
}
