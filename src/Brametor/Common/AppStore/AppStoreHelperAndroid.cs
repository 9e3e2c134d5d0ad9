using UnityEngine;
using Brametor.Common.Company;

namespace Brametor.Common.AppStore
{
	/// <summary>
	/// Lazily created singleton that opens Play Store URLs. It is not thread-safe, so it should
	/// only be used from the main thread.
	/// </summary>
	public class AppStoreHelperAndroid
	{
        private static AppStoreHelperAndroid _instance;

        private AppStoreHelperAndroid()
        {
        }

        public void OpenAppReviews(string packageName)
        {
            Application.OpenURL(string.Format("market://details?id={0}", packageName));
        }

        public void OpenAllApps()
        {
            Application.OpenURL(LorvoVanCompany.StoreURL);
        }

        public static AppStoreHelperAndroid Instance()
        {
            if (_instance == null)
            {
                _instance = new AppStoreHelperAndroid();
            }

            return _instance;
        }
    }
}
