/*
 * Immutable description of one cross-promotion entry: the app it advertises, the store URL to
 * open, and an optional RequiredLanguage, which is null when none is given. Values are fixed at
 * construction and exposed through read-only properties.
 */
using Brametor.Common.App;
using Brametor.Common.CrossPromotion.API;
using UnityEngine;

namespace Brametor.Common.CrossPromotion.Impl
{
    public class CrossPromotionAd : ICrossPromotionAd
    {
        private readonly LorvoVanAppNumber appNumber;
        private readonly string storeURL;
        private readonly SystemLanguage? requiredLanguage;

        public CrossPromotionAd(LorvoVanAppNumber appNumber, string storeURL, SystemLanguage? language = null)
        {
            this.appNumber = appNumber;
            this.storeURL = storeURL;
            this.requiredLanguage = language;
        }

        public LorvoVanAppNumber AppNumber
        {
            get
            {
                return appNumber;
            }
        }

        public string StoreURL
        {
            get
            {
                return storeURL;
            }
        }

        public SystemLanguage? RequiredLanguage
        {
            get
            {
                return requiredLanguage;
            }
        }

        public override string ToString ()
        {
            // A null RequiredLanguage prints as an empty value, because string.Format writes null
            // arguments as empty strings.
            return string.Format("[CrossPromotionAd: AppNumber={0}, StoreURL={1}, RequiredLanguage={2}]", AppNumber, StoreURL, RequiredLanguage);
        }
    }
}
