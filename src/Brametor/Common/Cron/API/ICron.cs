/*
 * Periodic runner with start, stop and a manual Run call. It exposes its interval in milliseconds,
 * the time of its last run in local time, and events for day and minute changes.
 */
using System;

namespace Brametor.Common.Cron.API
{
    public interface ICron
    {
        void Start();
        void Run();
        void Stop();

        bool IsRunnig { get; }

        DateTime LastRunInLocalTime { get; }
        float TriggerIntervalInMilliseconds { get; }

        event EventHandler DayChanged;
        event EventHandler MinuteChanged;
    }
}
