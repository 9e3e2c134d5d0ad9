/*
 * Analytics facade for named events with optional data, purchases, screens and user tags, each
 * keyed by a string id.
 */
using System.Collections.Generic;

namespace Brametor.Common.Analytics.API
{
    public interface IAnalytics
    {
        void LogEvent(string eventId);
        void LogEvent(string eventId, Dictionary<string, object> eventData);

        void LogPurchase(Purchase purchase);

        void LogScreen(string screenId);

        void SetUserTag(string tagId, string value);
    }
}
