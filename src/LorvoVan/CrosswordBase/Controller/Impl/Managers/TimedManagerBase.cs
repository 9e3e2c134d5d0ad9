using System.Collections;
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
        /// For example, 1500 ms waits 1.5 s.
        /// </summary>
        private IEnumerator TimerTaskRunner()
        {
            while (started)
            {
                yield return new WaitForSeconds(IntervalInMilliseconds/1000.0f);
                RunTimedTask(IntervalInMilliseconds);
            }
        }
    }
}
