/*
 * Fans every analytics call out to a list of services, calling each one in list order with the
 * same arguments. The list is kept by reference, so services added to it later also receive calls.
 * An exception from one service is not caught and skips the services after it.
 */
using System;
using Brametor.Common.Analytics.API;
using System.Collections.Generic;

namespace Brametor.Common.Analytics.Impl
{
    public class AnalyticsProxy : IAnalytics
    {
        private readonly IList<IAnalytics> services;

        public AnalyticsProxy(IList<IAnalytics> services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            this.services = services;
        }

        public void LogEvent(string eventId)
        {
            // Uses the two-argument path with an empty dictionary, so the services see a single
            // event shape.
            LogEvent(eventId, new Dictionary<string, object>());
        }

        public void LogEvent(string eventId, Dictionary<string, object> eventData)
        {
            foreach (var service in services)
            {
                service.LogEvent(eventId, eventData);
            }
        }

        public void LogPurchase(Purchase purchase)
        {
            foreach (var service in services)
            {
                service.LogPurchase(purchase);
            }
        }

        public void SetUserTag(string tagId, string value)
        {
            foreach (var service in services)
            {
                service.SetUserTag(tagId, value);
            }
        }

        public void LogScreen(string screenId)
        {
            foreach (var service in services)
            {
                service.LogScreen(screenId);
            }
        }
    }
}
