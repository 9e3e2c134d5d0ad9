/*
 * Platform-neutral access to the publisher's identity values. Each property forwards to
 * LorvoVanCompanyAndroid, so callers such as AppStoreHelperAndroid depend only on this class and
 * the Android values are chosen in this one place.
 */
using UnityEngine;
using Brametor.Common.Company;

namespace Brametor.Common.Company
{
    public static class LorvoVanCompany
    {
        public static string Name
        {
            get
            {
                return LorvoVanCompanyAndroid.Name;
            }
        }

        public static string CanonicalName
        {
            get
            {
                return LorvoVanCompanyAndroid.CanonicalName;
            }
        }

        public static string ID
        {
            get
            {
                return LorvoVanCompanyAndroid.ID;
            }
        }

        public static string StoreURL
        {
            get
            {
                return LorvoVanCompanyAndroid.StoreURL;
            }
        }

        public static string ProviderToken
        {
            get
            {
                return LorvoVanCompanyAndroid.ProviderToken;
            }
        }
    }
}
