/*
 * Describes this crossword app to the shared application base: its localized name, bundle ID, app
 * number, privacy-policy URL and Google Analytics settings, with no icon URL.
 */
using QuaneLio.Common.App;
using QuaneLio.Common.Localization;
using Brametor.Common.App;

namespace LorvoVan.BrametorCrossword.App {
    public class BrametorCrosswordApplication : BaseApplication {
        public BrametorCrosswordApplication (LocaleHelper localeHelper) : base (localeHelper) {}

        /// <summary>
        /// Read from the localization table under the AppNameAndroid key instead of a fixed string.
        /// </summary>
        public override string ApplicationName =>
            Localization.Get ("AppNameAndroid", true);

        public override string BundleID =>
            "mobi.lorvovan.crossword.en";

        /// <summary>
        /// Returns null, so any reader of IconURL must cope with a missing icon.
        /// </summary>
        public override string IconURL => null;

        public override LorvoVanAppNumber AppNumber => LorvoVanAppNumber.BrametorCrossword;
        public override string PrivacyPolicyURL => "http://crossword.example/privacy/";

        public override string GoogleAnalyticsTrackingID => "YOUR_GOOGLE_ANALYTICS_TRACKING_ID";
        public override string GoogleAnalyticsApplicationName => "Crossword";
    }
}
