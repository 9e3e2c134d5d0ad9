/*
 * Ties an ICron clock to the app's lifecycle and exposes it as an ICron itself. The constructor
 * subscribes to the lifecycle manager, so app start starts the clock, resume forces one immediate
 * update, and quit stops it. The public methods and properties forward to the wrapped clock
 * unchanged. Event subscriptions also go straight to the wrapped clock, so handlers receive that
 * clock, not this wrapper, as sender.
 */
using System;
using Brametor.Common.Cron.API;
using Brametor.Common.Lifecycle.API;

namespace Brametor.Common.Cron.Impl
{
    public class AppCronManager : ICron
    {
        private ICron cron;

        public event EventHandler DayChanged
        {
            add
            {
                cron.DayChanged += value;
            }
            remove
            {
                cron.DayChanged -= value;
            }
        }

        public event EventHandler MinuteChanged
        {
            add
            {
                cron.MinuteChanged += value;
            }
            remove
            {
                cron.MinuteChanged -= value;
            }
        }

        public AppCronManager(IAppLifecycleManager appLifecycleManager, ICron cron)
        {
            // Both arguments are checked before subscribing, so a failed construction leaves no
            // handlers attached to the lifecycle manager.
            if (appLifecycleManager == null) throw new ArgumentNullException("appLifecycleManager");
            if (cron == null) throw new ArgumentNullException("cron");
            
            this.cron = cron;
            RegisterForAppLifecycleManagerEvents(appLifecycleManager);
        }

        private void RegisterForAppLifecycleManagerEvents (IAppLifecycleManager appLifecycleManager)
        {
            appLifecycleManager.AppStarted += HandleAppStarted;
            appLifecycleManager.AppResumed += HandleAppResumed;
            appLifecycleManager.AppQuit += HandleAppQuit;
        }

        private void HandleAppStarted(object sender, EventArgs e)
        {
            cron.Start();
        }

        private void HandleAppResumed(object sender, EventArgs e)
        {
            // Resume triggers one immediate clock update, which raises MinuteChanged or DayChanged
            // if those moved since the last update.
            cron.Run();
        }

        private void HandleAppQuit (object sender, EventArgs e)
        {
            cron.Stop ();
        }

        public void Start ()
        {
            cron.Start ();
        }

        public void Run ()
        {
            cron.Run ();
        }

        public void Stop ()
        {
            cron.Stop ();
        }

        public bool IsRunnig {
            get {
                return cron.IsRunnig;
            }
        }

        public DateTime LastRunInLocalTime {
            get {
                return cron.LastRunInLocalTime;
            }
        }

        public float TriggerIntervalInMilliseconds {
            get {
                return cron.TriggerIntervalInMilliseconds;
            }
        }
    }
}
