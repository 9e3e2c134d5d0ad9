/*
 * Raises ShouldRefresh on every tick of the base timer, at an interval fixed when the object is
 * built. The elapsed time passed to each tick is ignored.
 */
using System;
using LorvoVan.CrosswordBase.Controller.Impl.Managers;
using LorvoVan.CrosswordBase.Controller.RefreshReporters.API;

namespace LorvoVan.CrosswordBase.Controller.RefreshReporters.Impl
{
    public class TimedRefreshReporter : TimedManagerBase, IRefreshReporter
    {
        private readonly float intervalInMilliseconds;

        public event EventHandler ShouldRefresh;

        public TimedRefreshReporter(float intervalInMilliseconds)
        {
            this.intervalInMilliseconds = intervalInMilliseconds;
        }

        protected override void RunTimedTask(float interval)
        {
            OnShouldRefresh(EventArgs.Empty);
        }

        protected override float IntervalInMilliseconds
        {
            get { return intervalInMilliseconds; }
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot leave a null delegate to invoke.
        /// </summary>
        protected virtual void OnShouldRefresh(EventArgs e)
        {
            EventHandler handler = ShouldRefresh;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
