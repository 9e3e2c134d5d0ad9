/*
 * Timer with start and stop, an interval in milliseconds, and an Elapsed callback.
 */
using System;

namespace Brametor.Common.Timing.API
{
    public interface ITimer
    {
        void Start();
        void Stop();

        int IntervalInMilliseconds { get; set; }
        Action Elapsed { get; set; }
    }
}
