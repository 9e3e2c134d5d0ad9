/*
 * Reads the app's versionName through Unity's Java bridge. It takes the current activity from
 * UnityPlayer, asks it for its package manager and package name, and reads versionName from the
 * PackageInfo that getPackageInfo returns. On other platforms, or on any exception, it returns an
 * empty string.
 */
using System;
using UnityEngine;

namespace Brametor.Common.NativeUtils
{
    internal class AndroidNativeApplicationUtilsProxy
    {
        public AndroidNativeApplicationUtilsProxy()
        {
        }

        public string GetAppVersion()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                        var packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
                        var packageName = activity.Call<string>("getPackageName");
                        // Flags 0 requests the basic PackageInfo with no optional sections, which
                        // still includes versionName.
                        var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
                        return packageInfo.Get<string>("versionName");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return string.Empty;
        }
    }
}
