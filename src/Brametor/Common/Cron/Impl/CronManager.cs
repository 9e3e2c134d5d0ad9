/*
 * Keeps a persisted local clock and raises MinuteChanged and DayChanged when it moves. Start
 * launches a coroutine-style Task that sets DateTimeNow to the current time every
 * TriggerIntervalInMilliseconds. Run does one such update on demand, and Stop ends the loop. Each
 * update compares the new time with the stored one, fires the events, and saves the ticks to
 * PlayerPrefs. Because the last value survives restarts, the first update after launch also
 * reports changes since the previous session.
 */
using System;
using Brametor.Common.Cron.API;
using Brametor.Common.Utils;
using UnityEngine;
using System.Collections;
using Brametor.Common.Timing.Impl;

namespace Brametor.Common.Cron.Impl
{
    public class CronManager : ICron
    {
        public event EventHandler DayChanged;
        public event EventHandler MinuteChanged;

        /// <summary>
        /// PlayerPrefs key for the clock's ticks. If it is renamed, the saved value is lost and the
        /// clock restarts from DateTime.Now.
        /// </summary>
        public const string PlayerPrefsKeyDateTimeNow = "com.lorvovan.common.cron.DateTimeNow";

        private DateTime dateTimeNow;

        public CronManager()
        {
            dateTimeNow = ReadDateTimeNowFromDisk();

            // Calling TriggerTaskMethod here only creates the iterator. Its body, which reads
            // triggerTask, first runs after the Task is started, by which time the property has
            // been assigned.
            triggerTask = new Task(TriggerTaskMethod(), false);
        }

        public void Start()
        {
            ScheduleTriggerTask();
        }

        public void Run()
        {
            // Runs through the same setter as the loop, so a manual update fires the same events
            // and persists the value.
            DateTimeNow = DateTime.Now;
        }

        public void Stop()
        {
            triggerTask.Stop();
        }

        public bool IsRunnig
        {
            get
            {
                return triggerTask.Running;
            }
        }

        public DateTime LastRunInLocalTime
        {
            get
            {
                return DateTimeNow;
            }
        }

        public float TriggerIntervalInMilliseconds
        {
            get
            {
                return TimeHelper.MillisecondsMinute;
            }
        }

        protected virtual void OnDayChanged(EventArgs e)
        {
            var dayChanged = DayChanged;
            if (dayChanged != null)
            {
                dayChanged(this, e);
            }
        }

        protected virtual void OnMinuteChanged(EventArgs e)
        {
            var minuteChanged = MinuteChanged;
            if (minuteChanged != null)
            {
                minuteChanged(this, e);
            }
        }

        private void ScheduleTriggerTask()
        {
            triggerTask.Start();
        }

        private Task triggerTask
        {
            get;
            set;
        }

        private IEnumerator TriggerTaskMethod()
        {
            // The loop exits once the Task no longer reports itself running, which Stop causes.
            while (triggerTask.Running)
            {
                DateTimeNow = DateTime.Now;
                // Each pass waits TriggerIntervalInMilliseconds converted to seconds, so the loop
                // updates at most once per interval, plus any Run calls.
                yield return new WaitForSeconds(TimeHelper.MillisecondsToSeconds(TriggerIntervalInMilliseconds));
            }
        }

        public DateTime DateTimeNow
        {
            get { return dateTimeNow; }
            set
            {
                // TimeSpan.Minutes and Days are components, not totals, so the calendar fields are
                // compared as well. For example, 10:15:30 to 10:16:05 gives diff.Minutes 0 but
                // Minute 15 versus 16, so MinuteChanged fires. Likewise, 23:59 to 00:01 the next
                // day gives diff.Days 0 but different Day values, so DayChanged fires.
                var diff = value - dateTimeNow;
                if (Math.Abs(diff.Minutes) > 0 || dateTimeNow.Minute != value.Minute)
                {
                    OnMinuteChanged(EventArgs.Empty);
                }
                if (Math.Abs(diff.Days) > 0 || dateTimeNow.Day != value.Day)
                {
                    OnDayChanged(EventArgs.Empty);
                }

                // The new value is stored only after both events, so handlers that read
                // DateTimeNow or LastRunInLocalTime still see the previous time.
                dateTimeNow = value;
                // Every update writes to PlayerPrefs, including updates that cross no minute.
                SaveDateTimeNowToDisk();
            }
        }

        private DateTime ReadDateTimeNowFromDisk()
        {
            // Falls back to the current time when the key is missing or reading it throws.
            var dateTimeNow = DateTime.Now;
            try
            {
                if (PlayerPrefs.HasKey(PlayerPrefsKeyDateTimeNow))
                {
                    // The saved value is the ticks of a DateTime, as written by
                    // SaveDateTimeNowToDisk.
                    dateTimeNow = new DateTime(PlayerPrefsHelper.GetLong(PlayerPrefsKeyDateTimeNow));
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return dateTimeNow;
        }

        private void SaveDateTimeNowToDisk()
        {
            try
            {
                PlayerPrefsHelper.SetLong(PlayerPrefsKeyDateTimeNow, dateTimeNow.Ticks);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
