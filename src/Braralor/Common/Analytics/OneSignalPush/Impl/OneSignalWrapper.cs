/*
 * Sends user tags to OneSignal as push tags; all other analytics calls keep the base class's no-op
 * behaviour.
 */
using System;
using Brametor.Common.Analytics.Base.Impl;
using Brametor.Common.Utils;
using UnityEngine;

namespace Braralor.Common.Analytics.OneSignalPush.Impl
{
    public class OneSignalWrapper : AnalyticsServiceBase
    {
        public OneSignalWrapper()
        {
        }

        public override void SetUserTag(string tagId, string value)
        {
            try
            {
                // The tag name first goes through PascalCaseOrCamelCaseToLowerSnakeCase. Because
                // that call runs inside the try, its exceptions are logged as well.
                OneSignal.SendTag(MakeCustomTag(tagId), value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static string MakeCustomTag(string tag)
        {
            return tag.PascalCaseOrCamelCaseToLowerSnakeCase();
        }
    }
}
