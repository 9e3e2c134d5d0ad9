/*
 * Drives a wrapped Timer from Unity's frame loop. While started, it handles each Updated event
 * from the injected IMonoBehaviourManager by measuring the real time since the previous frame and
 * adding it to the Timer as elapsed seconds. Start first calls Stop, so repeated Start calls never
 * leave two Updated subscriptions. An assigned Elapsed callback is wrapped so the timer stops, and
 * leaves the frame loop, before the caller's code runs.
 */
using System;
using Brametor.Common.Mono.API;
using Brametor.Common.Timing.API;
using UnityEngine;

namespace Brametor.Common.Timing.Impl
{
    public class UnityTimer : ITimer
    {
        private readonly Timer timer;
        private readonly IMonoBehaviourManager monoBehaviourManager;

        /// <summary>
        /// Realtime reading from the previous handled frame. Start resets it, so the first delta
        /// after Start covers only time since Start and not the time spent stopped.
        /// </summary>
        private float lastRealtimeSinceStartup;

        #region Constructor

        public UnityTimer(IMonoBehaviourManager monoBehaviourManager)
        {
            if (monoBehaviourManager == null)
            {
                throw new ArgumentNullException("monoBehaviourManager");
            }

            this.monoBehaviourManager = monoBehaviourManager;
            timer = new Timer();
        }

        #endregion

        #region ITimer implementation

        public void Start()
        {
            // Removing a handler that is not subscribed has no effect, and the += afterwards adds
            // exactly one, so Start on a running timer restarts it with a single subscription.
            Stop();
            timer.Start();
            lastRealtimeSinceStartup = Time.realtimeSinceStartup;
            RegisterForMonoBehaviourManagerEvents();
        }

        public void Stop()
        {
            UnregisterForMonoBehaviourManagerEvents();
            timer.Stop();
        }

        public int IntervalInMilliseconds
        {
            get
            {
                return timer.IntervalInMilliseconds;
            }

            set
            {
                timer.IntervalInMilliseconds = value;
            }
        }

        /// <summary>
        /// The getter returns the wrapping lambda, not the delegate that was assigned, so comparing
        /// or removing by the original delegate will not match.
        /// </summary>
        public Action Elapsed {
            get
            {
                return timer.Elapsed;
            }

            set
            {
                // Null clears the callback directly instead of wrapping it; a wrapped null would
                // throw when the wrapper invoked it.
                if (value == null)
                {
                    timer.Elapsed = null;
                    return;
                }

                // Stop runs before value, so a callback that calls Start again gets a fresh run
                // that no later Stop undoes.
                timer.Elapsed = () =>
                {
                    Stop();
                    value();
                };
            }
        }

        #endregion

        #region Private methods

        private void RegisterForMonoBehaviourManagerEvents()
        {
            monoBehaviourManager.Updated += HandleUpdated;
        }

        private void UnregisterForMonoBehaviourManagerEvents()
        {
            monoBehaviourManager.Updated -= HandleUpdated;
        }

        #endregion

        #region Event handlers

        private void HandleUpdated(object sender, EventArgs e)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            // Example: previous reading 10.000 s, current 10.016 s, so 0.016 seconds are added.
            // Realtime is used, so a paused or scaled Time.timeScale does not slow the timer.
            timer.AddElapsedTimeInSeconds(realtimeSinceStartup - lastRealtimeSinceStartup);
            lastRealtimeSinceStartup = realtimeSinceStartup;
        }

        #endregion
    }
}
