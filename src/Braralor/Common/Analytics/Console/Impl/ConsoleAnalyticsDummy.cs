/*
 * Writes every analytics call to the Unity console with an "[Analytics] " prefix instead of
 * sending it anywhere. Events print as the id followed by their data in parentheses: for example,
 * LogEvent("start", { level: 2 }) logs "[Analytics] start (level:2)". Purchases print through
 * Purchase.ToString.
 */
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Analytics.Base.Impl;
using UnityEngine;
using Purchase = Brametor.Common.Analytics.API.Purchase;

namespace Braralor.Common.Analytics.Console.Impl
{
    public class ConsoleAnalyticsDummy : AnalyticsServiceBase
    {
        public ConsoleAnalyticsDummy()
        {
        }

        public override void LogEvent(string eventId, Dictionary<string, object> eventData)
        {
            // An empty dictionary prints as "start ()".
            var data = string.Join(", ", eventData
                .Select(p => string.Format("{0}:{1}", p.Key, p.Value))
                .ToArray());

            Log(string.Format("{0} ({1})", eventId, data));
        }

        public override void LogPurchase(Purchase purchase)
        {
            Log(string.Format("Purchase:{0}", purchase));
        }

        public override void LogScreen(string screenId)
        {
            Log(string.Format("Screen:{0}", screenId));
        }

        public override void SetUserTag(string tagId, string value)
        {
            Log(string.Format("UserTag:{0} ({1})", tagId, value));
        }

        private static void Log(string log)
        {
            Debug.Log("[Analytics] " + log);
        }
    }
}
