/*
 * Gives analytics services no-op defaults, so each service overrides only what it supports. The
 * one-argument LogEvent is not virtual and forwards an empty dictionary to the two-argument
 * overload, so overriding that overload covers both.
 */
using System.Collections.Generic;
using Brametor.Common.Analytics.API;

namespace Brametor.Common.Analytics.Base.Impl
{
    public abstract class AnalyticsServiceBase : IAnalytics
    {
        protected AnalyticsServiceBase()
        {
        }

        public void LogEvent(string eventId)
        {
            LogEvent(eventId, new Dictionary<string, object>());
        }

        public virtual void LogEvent(string eventId, Dictionary<string, object> eventData)
        {
        }

        public virtual void LogPurchase(Purchase purchase)
        {
        }

        public virtual void LogScreen(string screenId)
        {
        }

        public virtual void SetUserTag(string tagId, string value)
        {
        }
    }
}
