using UnityEngine;

namespace Brametor.Common.Company
{
    public static class LorvoVanCompanyAndroid
    {
        public static string Name
        {
            get { return "Brametor Games"; }
        }

        public static string CanonicalName
        {
            get
            {
                // Escaping lets a name containing spaces or symbols sit inside the query string
                // that StoreURL builds.
                return WWW.EscapeURL(Name); 
            }
        }

        public static string ID
        {
            get { return string.Empty; }
        }

        public static string StoreURL
        {
            get
            {
                return "market://search?q=pub:" + CanonicalName;
            }
        }

        public static string ProviderToken
        {
            get { return string.Empty; }
        }
    }
}
