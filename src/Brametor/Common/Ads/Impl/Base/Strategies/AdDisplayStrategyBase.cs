/*
 * Decides whether an ad may be shown by combining an enable switch, a minimum gap since the last
 * ad and a minimum time since the app session started. The last-ad time is kept in PlayerPrefs
 * under a key built from AdKey, so the gap survives restarts. NotifyAdDisplayed must be called
 * after each ad to restart the gap.
 */
namespace Brametor.Common.Ads.Impl.Base.Strategies
{
    using Brametor.Common.Ads.API.Strategies;
    using Brametor.Common.Lifecycle.API;
    using Brametor.Common.Timing.Impl;
    using Brametor.Common.Utils;
    using System;

    public abstract class AdDisplayStrategyBase : IAdDisplayStrategy
    {
        #region properties..

        protected abstract bool Enabled { get; }
        protected abstract int IntervalInMinutes { get; }
        protected abstract int SessionIntervalInMinutes { get; }
        protected abstract string AdKey { get; }

        #endregion //..properties


        #region data..

        private readonly IAppSession appSession;

        #endregion //..data


        #region creation..

        protected AdDisplayStrategyBase(IAppSession appSession)
        {
            this.appSession = appSession;
        }

        #endregion //..creation


        #region IAdDisplayStrategy..

        public virtual bool CanDisplayAd()
        {
            if (Enabled)
            {
                // When no time is stored yet, the first check stores the current time. As a
                // result, the first ad after installation waits a full interval.
                if (!LastAdPresentTime.HasValue)
                {
                    LastAdPresentTime = Now.Ticks;
                }

                TimeSpan timeSinceLastAdPresent = Now - new DateTime(LastAdPresentTime.Value);
                // Both limits must hold. For example, if MinutesToSeconds maps IntervalInMinutes 3
                // and SessionIntervalInMinutes 1 to 180 and 60, an ad 200 s after the last one but
                // only 40 s into the session is refused.
                if (timeSinceLastAdPresent.TotalSeconds >= TimeHelper.MinutesToSeconds(IntervalInMinutes))
                {
                    TimeSpan timeSinceAppLaunch = Now - appSession.StartTime;

                    if (timeSinceAppLaunch.TotalSeconds >= TimeHelper.MinutesToSeconds(SessionIntervalInMinutes))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public virtual void NotifyAdDisplayed()
        {
            LastAdPresentTime = Now.Ticks;
        }

        #endregion //..IAdDisplayStrategy


        #region helpers..

        private static DateTime Now { get { return DateTime.UtcNow; } }

        private long? LastAdPresentTime
        {
            get { return PlayerPrefsHelper.GetNullableLong(lastAdPresentTimeKey); }
            set { PlayerPrefsHelper.SetNullableLong(lastAdPresentTimeKey, value); }
        }

        /// <summary>
        /// For example, AdKey "Interstitial" gives "Interstitial.AdPresentTime". Strategies with
        /// the same AdKey share one timer.
        /// </summary>
        private string lastAdPresentTimeKey { get { return string.Format("{0}.AdPresentTime", AdKey); } }

        #endregion //..helpers
    }
}
