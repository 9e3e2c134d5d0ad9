/*
 * Implements a restartable one-shot timeout. Each Kick discards any running timer and starts a
 * fresh one on the shared MonoBehaviour manager. When that timer elapses, it is dropped and the
 * Timeout callback runs once. A non-positive interval skips the timer, and Timeout runs
 * immediately inside the Kick call.
 */
using System;
using Brametor.Common.Mono.API;
using Brametor.Common.Timing.API;
using Brametor.Common.Timing.Impl;
using Brametor.Common.Watchdog.API;

namespace Brametor.Common.Watchdog.Impl
{
	public class WatchdogTimer : IWatchdogTimer
	{
		private readonly IMonoBehaviourManager monoBehaviourManager;

		public WatchdogTimer(IMonoBehaviourManager monoBehaviourManager)
		{
			if (monoBehaviourManager == null)
			{
				throw new ArgumentNullException("monoBehaviourManager");
			}

			this.monoBehaviourManager = monoBehaviourManager;
		}

		public void Kick()
		{
			Reset();
		}

		public int TimeIntervalInMilliseconds { get; set; }

		public Action Timeout { get; set; }

		private void Reset()
		{
			Stop();
			Start();
		}

		private void Stop()
		{
			if (Timer != null)
			{
				Timer.Stop();
				// Nulling the field lets Stop and Start tell a live timer from a finished one, so
				// a second Stop does nothing.
				Timer = null;
			}
		}

		private void Start()
		{
			if (TimeIntervalInMilliseconds > 0)
			{
				Timer = new UnityTimer(monoBehaviourManager);
				Timer.IntervalInMilliseconds = TimeIntervalInMilliseconds;
				Timer.Elapsed = delegate
				{
					HandleTimerElapsed();
				};
				Timer.Start();
			}
			else
			{
				OnTimeout();
			}
		}

		private void HandleTimerElapsed()
		{
			Stop();
			OnTimeout();
		}

		private void OnTimeout()
		{
			if (Timeout != null)
			{
				Timeout();
			}
		}

		private ITimer Timer { get; set; }
	}
}
