/*
 * Static access to the app's version name on Android through one lazily created proxy. On any
 * other platform, or when the native call throws, the result is an empty string and any exception
 * is logged.
 */
using System;
using UnityEngine;

namespace Brametor.Common.NativeUtils
{
    public static class AndroidNativeApplicationUtils {
        private static AndroidNativeApplicationUtilsProxy _nativeProxy;
	public static string GetAppVersion() {
		if (Application.platform == RuntimePlatform.Android) {
			try {
				return nativeProxy.GetAppVersion ();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
		return string.Empty;
	}
        private static AndroidNativeApplicationUtilsProxy nativeProxy
        {
            get
            {
                if (_nativeProxy == null)
                {
                    _nativeProxy = new AndroidNativeApplicationUtilsProxy();
                }
                return _nativeProxy;
            }
        }
    }
}
