/*
 * Exposes the app version string by asking the Android native utilities on each read, so it is
 * empty on other platforms.
 */
using UnityEngine;

namespace Brametor.Common.NativeUtils
{
    public static class ApplicationUtils
    {
        public static string AppVersion
        {
            get { return AndroidNativeApplicationUtils.GetAppVersion(); }
        }
    }
}
