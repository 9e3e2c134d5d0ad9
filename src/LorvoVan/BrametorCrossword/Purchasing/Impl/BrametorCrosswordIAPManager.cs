/*
 * An app-specific in-app purchase manager that forwards analytics and settings to its base class
 * and supplies the fixed product identifier for the remove-ads purchase.
 */
using Brametor.Common.Analytics.API;
using Brametor.Common.Settings.API;
using LorvoVan.CrosswordBase.Purchasing.Impl;

namespace LorvoVan.BrametorCrossword.Purchasing.Impl
{
    public class BrametorCrosswordIAPManager : BrametorCrosswordIAPManagerBase
    {
        public BrametorCrosswordIAPManager(IAnalytics analytics, IAppSettingsListener appSettings) :
            base(analytics, appSettings)
        {
        }

        public override string RemoveAdsProductId
        {
            // The same constant is returned on every read.
            get { return "mobi.lorvovan.crossword.en.iap.6.removeads"; }
        }
    }
}
