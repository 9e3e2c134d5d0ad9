/*
 * Configures the OneSignal-based remote notification manager for this app. It passes the language
 * provider to the base class and overrides the two identifiers the base requires: the OneSignal
 * app id and the Google project number.
 */
using Brametor.Common.AppLocalization;
using Brametor.Common.PushNotifications.API;
using Brametor.Common.PushNotifications.Impl.OneSignalPush;

namespace LorvoVan.BrametorCrossword.PushNotifications
{
    public class RCRemoteNotificationManager : OneSignalRemoteNotificationManager
    {
        public RCRemoteNotificationManager(ISystemLanguageProvider languageProvider) : base(languageProvider)
        {
        }

        protected override string AppId
        {
            // Both overrides return constant strings.
            get { return "YOUR_ONESIGNAL_APP_ID"; }
        }

        protected override string GoogleProjectNumber
        {
            get { return "YOUR_GOOGLE_PROJECT_NUMBER"; }
        }
    }
}
