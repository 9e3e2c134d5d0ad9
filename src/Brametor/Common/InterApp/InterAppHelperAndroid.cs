/*
 * Checks whether an Android package is installed and opens web links, doing either only when
 * running on Android. The install check goes through a lazily created proxy that asks the current
 * activity's PackageManager for the package info. Any exception, including one for a missing
 * package, yields false. Off Android, CanOpenApp always returns false and OpenAppLink does
 * nothing.
 */
using UnityEngine;
using System;

namespace Brametor.Common.InterApp
{
	public static class InterAppHelperAndroid
	{
		private static InterAppHelperAndroidProxy _interAppHelperAndroidProxy;

		public static bool CanOpenApp (string packageName)
		{
			return interAppHelperAndroidProxy.CanOpenApp (packageName);
		}

		private static InterAppHelperAndroidProxy interAppHelperAndroidProxy {
			get {
				if (_interAppHelperAndroidProxy == null) {
					_interAppHelperAndroidProxy = new InterAppHelperAndroidProxy ();
				}
				return _interAppHelperAndroidProxy;
			}
		}

		public static void OpenAppLink (InterAppLink link)
		{
			if (Application.platform == RuntimePlatform.Android) {
				try {
					Application.OpenURL (link.ExternalURL);
				} catch (Exception e) {
					Debug.LogException (e);
				}
			}
		}
	}

	internal class InterAppHelperAndroidProxy
	{
		public InterAppHelperAndroidProxy ()
		{
		}

		public bool CanOpenApp (string packageName)
		{
			bool result = false;

			if (Application.platform == RuntimePlatform.Android) {
				//http://answers.unity3d.com/questions/450503/how-to-check-if-app-is-installed.html
				try {
					using (var class_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						AndroidJavaObject obj_Activity = class_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
						AndroidJavaObject PackageManager = obj_Activity.Call<AndroidJavaObject> ("getPackageManager");
						// getPackageInfo throws when the package is absent, which lands in the
						// catch with result still false. Reaching the next line means the package
						// exists.
						PackageManager.Call<AndroidJavaObject> ("getPackageInfo", packageName, 1);
						result = true;
					}
				} catch (Exception) {
				}
			}

			return result;
		}
	}
}
