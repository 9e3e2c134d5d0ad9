/*
 * Sends the app's analytics calls to Google Analytics through the GoogleAnalyticsV4 singleton.
 * Custom events go out under the "Custom" category, user tags become "Tag" events, screens get a
 * "Screen." prefix, and a purchase is logged as a transaction plus one item. Errors from the
 * plugin are written to the Unity log and not rethrown.
 */
using System.Collections.Generic;
using Brametor.Common.Analytics.Base.Impl;
using Brametor.Common.Analytics.API;
using UnityEngine;
using System;
using System.Linq;
using Purchase = Brametor.Common.Analytics.API.Purchase;

namespace Brametor.Common.Analytics.Google.Impl
{
    public class GoogleAnalytics : AnalyticsServiceBase
    {
        public GoogleAnalytics()
        {
        }

        public override void LogEvent(string eventId, Dictionary<string, object> eventData)
        {
            // Flattens the data into the event label: for example, { level: 3, mode: hard }
            // becomes "level=3,mode=hard". This runs outside any try, so a null dictionary throws
            // to the caller.
            var data = string.Join(",", eventData.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value)).ToArray());

            LogGoogleAnalyticsEvent("Custom", eventId, data, 0);
        }

        public override void LogPurchase(Purchase purchase)
        {
            try
            {
                // The price is converted from decimal to double for the plugin, and tax and
                // shipping are sent as zero; the item below uses quantity 1 and the purchase
                // type's name as its category.
                GoogleAnalyticsV4.getInstance().LogTransaction(purchase.TransactionId, purchase.SourceId, (double)purchase.Price, 0, 0, purchase.Currency);
                GoogleAnalyticsV4.getInstance().LogItem(purchase.TransactionId, purchase.Title, purchase.ProductId, purchase.Type.ToString(), (double)purchase.Price, 1, purchase.Currency);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        public override void LogScreen(string screenId)
        {
            try
            {
                GoogleAnalyticsV4.getInstance().LogScreen(string.Format("Screen.{0}", screenId));
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        public override void SetUserTag(string tagId, string value)
        {
            LogGoogleAnalyticsEvent("Tag", tagId, value, 0);
        }

        private static void LogGoogleAnalyticsEvent(string category, string action, string label, int value)
        {
            try
            {
                GoogleAnalyticsV4.getInstance().LogEvent(category, action, label, value);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}
