/*
 * Sends analytics to Unity Analytics as custom events. Purchases, screens and user tags each
 * become an event name plus a small dictionary and go through LogEvent. LogEvent lowers the first
 * character of the event name and rewrites each parameter key by removing dots and converting it
 * to lower snake case, then calls Analytics.CustomEvent. Any exception from that conversion or
 * from the call is logged and swallowed, so the failed event is dropped.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Analytics.API;
using Brametor.Common.Analytics.Base.Impl;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Analytics.Unity.Impl
{
    public class UnityAnalytics : AnalyticsServiceBase
    {
        public UnityAnalytics()
        {
        }

        public override void LogEvent(string eventId, Dictionary<string, object> eventData)
        {
            try
            {
                // A null eventData throws inside MakeEventData, which is still inside this try, so
                // it is only logged.
                UnityEngine.Analytics.Analytics.CustomEvent(MakeCustomEventName(eventId), MakeEventData(eventData));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public override void LogPurchase(Purchase purchase)
        {
            var eventData = new Dictionary<string, object>
                {
                    { "productId", purchase.ProductId },
                    { "sourceId", purchase.SourceId }
                };
            LogEvent(string.Format("transaction.completed"), eventData);
        }

        public override void LogScreen(string screenId)
        {
            // The screen ID has its first character lowered here, and LogEvent then lowers the
            // first character of the whole name, which leaves the "screen." prefix unchanged.
            LogEvent(string.Format("screen.{0}", MakeCustomEventName(screenId)));
        }

        public override void SetUserTag(string tagId, string value)
        {
            var eventData = new Dictionary<string, object> { { "value", value } };
            LogEvent(string.Format("tag.{0}", MakeCustomEventName(tagId)), eventData);
        }

        private static string MakeCustomEventName(string name)
        {
            return name.FirstCharacterToLower();
        }

        private static IDictionary<string, object> MakeEventData(IDictionary<string, object> eventData)
        {
            // Keys that differ only by dots collide. For example, "a.b" and "ab" both clean to the
            // same key, so Add throws ArgumentException, LogEvent catches it, and the whole event
            // is dropped.
            var customEventData = new Dictionary<string, object>(eventData.Count);
            foreach (var item in eventData)
            {
                customEventData.Add(MakeCustomEventParamName(item.Key), item.Value);
            }

            return customEventData;
        }

        private static string MakeCustomEventParamName(string param)
        {
            var cleanParam = param.Replace(".", string.Empty);
            return cleanParam.PascalCaseOrCamelCaseToLowerSnakeCase();
        }
    }
}
