/*
 * Builds the recipient, subject and body for contact and feedback emails. Both kinds share one
 * body, which appends app name, version, device model, OS, days since install and a short purchase
 * summary below a "--" separator. Only the localized subject word differs between the two.
 */
using System;
using System.Linq;
using Brametor.Common.App;
using Brametor.Common.Install.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using QuaneLio.Common.App;

namespace LorvoVan.CrosswordBase.UI.Utils
{
    public static class ContactInfoHelper
    {

        public static ContactInfo MakeContactEmailInfo(IApplication app, IInstallation install, ICrosswordGameStatistics stats, IUserProductsManager userProds, ILocalUser user) {

            return new ContactInfo(app.ContactEmailAddress, GetContactSubject(app), GetEmailBody(app, install, stats, userProds, user));
        }

        public static ContactInfo MakeFeedbackEmailInfo(IApplication app, IInstallation install, ICrosswordGameStatistics stats, IUserProductsManager userProds, ILocalUser user) {

            return new ContactInfo(app.ContactEmailAddress, GetFeedbackSubject(app), GetEmailBody(app, install, stats, userProds, user));
        }

        private static string GetContactSubject(IApplication app) {
            // Example: a localized "Contact" and an app named "Crossword" give "Contact -
            // Crossword".
            return string.Format("{0} - {1}", Localization.Get("Contact", true), app.ApplicationName);
        }

        private static string GetFeedbackSubject(IApplication app) {
            return string.Format("{0} - {1}", Localization.Get("Feedback", true), app.ApplicationName);
        }

        private static string GetEmailBody(IApplication app, IInstallation install, ICrosswordGameStatistics stats, IUserProductsManager userProds, ILocalUser user) {

            return string.Format(
                bodyFormat,
                app.ApplicationName, app.Version, deviceModel, operatingSystem,
                GetDaysInstalledString(install),
                GetUserPurchasesString(stats, userProds, user)                
            );
        }

        private static string deviceModel {
            // Null values become empty strings, so the body format never receives a null for
            // device or OS.
            get { return UnityEngine.SystemInfo.deviceModel ?? string.Empty; }
        }

        private static string operatingSystem {
            get { return UnityEngine.SystemInfo.operatingSystem ?? string.Empty; }
        }

        private static string bodyFormat {
            // Three blank lines leave room for the user's message before the signature. The last
            // two placeholders hold the DI= and CC=/PP=/RA= strings.
            get { return "\n\n\n--\n\n{0} {1} ({2} - {3})\n({4} - {5})"; }
        }
                
        private static object GetDaysInstalledString(IInstallation install)
        {
            // Only whole UTC days are counted. For example, an install 3 days and 5 hours ago
            // gives "DI=3".
            TimeSpan diff = DateTime.UtcNow - install.UTCInstallDate;
            var days = diff.Days; 
            return string.Format("DI={0}", days);
        }

        private static object GetUserPurchasesString(ICrosswordGameStatistics stats, IUserProductsManager userProds, ILocalUser user)
        {
            var completedCount = stats.CompletedGames;
            // Example: ProductsIds of [remove-ads id, pack A, pack B] gives RA=1 and PP=2, since
            // every product id other than the remove-ads id counts as a pack purchase.
            var removeAdsCount = user.ProductsIds.Count(p => p.Equals(userProds.RemoveAdsProductId));
            var packPurchasesCount = user.ProductsIds.Count - removeAdsCount;

            return string.Format("CC={0} PP={1} RA={2}", completedCount, packPurchasesCount, removeAdsCount);
        }
    }
}
