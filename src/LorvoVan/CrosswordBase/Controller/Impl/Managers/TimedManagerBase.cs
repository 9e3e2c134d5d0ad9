using System.Collections;
using Brametor.Common.Timing.Impl;
using LorvoVan.CrosswordBase.Controller.Managers.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Controller.Impl.Managers
{
    /// <summary>
    /// Repeats RunTimedTask on a Unity coroutine for as long as the manager is started. Start and
    /// Stop are idempotent.
    /// </summary>
    public abstract class TimedManagerBase : ITimedManager
    {
        private Task timerTask;

        private bool started;

        public void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            // The Task is created with its start flag set, so the first tick arrives one interval
            // after Start, not immediately.
            timerTask = new Task(TimerTaskRunner(), true);
        }

        public void Stop()
        {
            if (!started)
            {
                return;
            }
            started = false;
            timerTask.Stop();
            timerTask = null;
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        protected abstract void RunTimedTask(float interval);

        protected abstract float IntervalInMilliseconds { get; }

        /// <summary>
        /// The interval is read again on every loop, so a changed value applies from the next wait.
        /// For example, 1500 ms waits 1.5 s. A wait ends only on a frame, often after more than the
        /// interval, so each tick hands on the whole milliseconds that really passed since the last
        /// one, and the part of a millisecond left over goes to the next tick.
        /// </summary>
        private IEnumerator TimerTaskRunner()
        {
            float lastTime = Time.time;
            while (started)
            {
                yield return new WaitForSeconds(IntervalInMilliseconds/TimeHelper.MillisecondsSecond);
                float passed = (int)((Time.time - lastTime) * TimeHelper.MillisecondsSecond);
                lastTime += passed / TimeHelper.MillisecondsSecond;
                RunTimedTask(passed);
            }
        }
    }
}
