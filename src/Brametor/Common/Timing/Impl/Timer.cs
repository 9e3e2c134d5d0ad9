/*
 * Counts down without a clock of its own: the owner feeds frame time through
 * AddElapsedTimeInSeconds. Start converts IntervalInMilliseconds to a threshold in seconds and
 * resets the count. The timer fires once, stopping before calling Elapsed, when the count strictly
 * exceeds the threshold. For example, with 1500 ms, three calls of 0.5 s reach 1.5, which doesn't
 * fire, and the fourth call does.
 */
using System;
using Brametor.Common.Timing.API;
using UnityEngine;

namespace Brametor.Common.Timing.Impl
{
    public class Timer : ITimer
    {
        #region Members
        /// <summary>
        /// The threshold in seconds while running, or null when stopped; Start does nothing while
        /// it has a value, so restarting requires Stop first.
        /// </summary>
        float? timer { get; set; }

        float elapsedTimeInSeconds { get; set; }
        #endregion

        #region Methods
        public Timer()
        {
        }
            
        public void Start()
        {
            if (!timer.HasValue)
            {
                elapsedTimeInSeconds = 0f;
                timer = TimeHelper.MillisecondsToSeconds(IntervalInMilliseconds);
            }
        }

        public void Stop()
        {
            if (timer.HasValue)
            {
                timer = null;
            }
        }

        private void HandleTimerElapsed()
        {
            Stop();
            OnElapsed();
        }

        private void OnElapsed()
        {
            if (Elapsed != null)
            {
                Elapsed();
            }
        }
        #endregion
        #region ITimer
        public int IntervalInMilliseconds { get; set; }

        public Action Elapsed { get; set; }

        public void AddElapsedTimeInSeconds(float elapsedTime)
        {
            if (timer.HasValue)
            {
                elapsedTimeInSeconds += elapsedTime;

                if (elapsedTimeInSeconds > timer)
                {
                    HandleTimerElapsed();
                }
            }
        }
            
        public float RemainingTimeInSeconds
        {
            get
            {
                float value = 0;
                if (timer.HasValue)
                {
                    value = timer.Value - elapsedTimeInSeconds;
                }
                return value;
            }
        }
            
        public object IsStopped { get { return !timer.HasValue; } }
        #endregion
    }
}
