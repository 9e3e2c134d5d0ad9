/*
 * Decides once per run whether the device is a tablet, and also offers a screen-density check.
 * Non-handheld device types are never tablets. A handheld counts as one when Android reports a
 * landscape natural orientation or its model string contains one of the listed codes. The model
 * answer is stored in PlayerPrefs, so later runs skip the string checks. The orientation lookup
 * keeps the Android window manager and configuration objects in static fields after the first
 * call.
 */
using UnityEngine;
using Brametor.Common.Device;
using Brametor.Common.Utils;

namespace Brametor.Common.Device
{
	public static class DeviceHelper
	{
		/// <summary>
		/// A handheld counts as a tablet when its natural orientation is landscape (read on Android
		/// only) or its model is on the tablet list.
		/// </summary>
		private static bool IsTabletDevice ()
		{
			// On other platforms the && short-circuits, so no Android Java call is made and only
			// the model check decides.
			return (Application.platform == RuntimePlatform.Android && GetDeviceDefaultOrientation () == LANDSCAPE) || isTabletDeviceModel;
		}

		/*============================ Begin Get Device Orientation ============================*/
		private static int ORIENTATION_PORTRAIT = 1, ORIENTATION_LANDSCAPE = 2, ROTATION_0 = 0,
		ROTATION_90 = 1, ROTATION_180 = 2, ROTATION_270 = 3, LANDSCAPE = 2, PORTRAIT;
		private static AndroidJavaObject mConfig, mWindowManager;

		private static int GetDeviceDefaultOrientation ()
		{
			// Both Java objects are fetched together on the first call and reused on every later
			// call.
			if (mWindowManager == null || mConfig == null) {
				using (AndroidJavaObject currentActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity")) {
					mWindowManager = currentActivity.Call<AndroidJavaObject> ("getSystemService", "window");
					mConfig = currentActivity.Call<AndroidJavaObject> ("getResources").Call<AndroidJavaObject> ("getConfiguration");
				}
			}

			int rotation = mWindowManager.Call<AndroidJavaObject> ("getDefaultDisplay").Call<int> ("getRotation");
			int orientation = mConfig.Get<int> ("orientation");
			// The natural orientation is found by undoing the current rotation. A landscape
			// configuration at 0° or 180°, or a portrait one at 90° or 270°, means the unrotated
			// display is landscape. For example, rotation 1 (90°) with orientation 1 (portrait)
			// returns LANDSCAPE.
			if ((rotation == ROTATION_0 || rotation == ROTATION_180) && orientation == ORIENTATION_LANDSCAPE ||
			    (rotation == ROTATION_90 || rotation == ROTATION_270) && orientation == ORIENTATION_PORTRAIT) {
				return LANDSCAPE;
			} else {
				// PORTRAIT has no initializer, so this returns 0; callers only test for LANDSCAPE
				// (2).
				return PORTRAIT;
			}
		}
		/*============================ End Get Device Orientation ============================*/

		private const string keyIsTabletDeviceModel = "mobi.lorvovan.common.device.isTabletDeviceModel.v1";

		/// <summary>
		/// A null model becomes an empty string, so the Contains checks below return false instead
		/// of throwing.
		/// </summary>
		private static string deviceModel { get { return SystemInfo.deviceModel ?? string.Empty; } }

		private static bool isTabletDeviceModel { get {
				// A stored answer, true or false, takes precedence over the model list below.
				bool? result =  PlayerPrefsHelper.GetNullableBool (keyIsTabletDeviceModel);
				if(result.HasValue){
					return result.Value;
				}

				string model = deviceModel;
				// Matching is by substring, so a model name containing a code anywhere in it
				// counts.
				result = model.Contains ("T580")
				|| model.Contains ("T585")
				|| model.Contains ("P580")
				|| model.Contains ("P585")
				|| model.Contains ("T280")
				|| model.Contains ("T285")
				|| model.Contains ("T380")
				|| model.Contains ("T385")
				|| model.Contains ("T820")
				|| model.Contains ("T825")
				|| model.Contains ("T560")
				|| model.Contains ("T561")
				|| model.Contains ("T350")
				|| model.Contains ("T355")
				|| model.Contains ("AGS-W09")
				|| model.Contains ("AGS-L09")
				|| model.Contains ("AGS-L03")
				|| model.Contains ("T230")
				|| model.Contains ("T813")
				|| model.Contains ("T819")
				|| model.Contains ("T810")
				|| model.Contains ("T815")
				|| model.Contains ("T719")
				|| model.Contains ("T710")
				|| model.Contains ("T715");

				PlayerPrefsHelper.SetNullableBool (keyIsTabletDeviceModel, result);
				return result.Value;
		}}

		private static bool? _isTablet;
		public static bool IsTablet {
			get {
				// The answer is computed at most once per process and then held in _isTablet.
				if (!_isTablet.HasValue) {
					if (SystemInfo.deviceType != DeviceType.Handheld) {
						_isTablet = false;
					} else
						_isTablet = IsTabletDevice ();
				}

				return _isTablet.Value;
			}
		}

		public static bool IsRetinaDisplay() {
			// The comparison is strict: 240 dpi gives false and 241 gives true.
			return Screen.dpi > 240f;
		}
	}

}
