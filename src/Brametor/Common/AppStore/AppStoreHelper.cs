/*
 * Static entry points for store actions. Both forward to the Android helper singleton, opening
 * either the publisher's listing or one app's page by its bundle ID.
 */
using UnityEngine;
using Brametor.Common.App;
using QuaneLio.Common.App;

namespace Brametor.Common.AppStore
{
	public static class AppStoreHelper
	{
		public static void OpenAllApps (IApplication srcApp)
		{
			var instance = AppStoreHelperAndroid.Instance ();
			instance.OpenAllApps();
		}

		public static void OpenAppReviews(IApplication app)
		{
			var instance = AppStoreHelperAndroid.Instance ();
			// A null app throws NullReferenceException here.
			instance.OpenAppReviews(app.BundleID);
		}
	}
}
