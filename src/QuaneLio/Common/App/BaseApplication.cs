/*
 * Base description of a game for the shared services. Subclasses supply names, IDs, URLs and
 * analytics settings, while this class holds the required LocaleHelper and provides defaults for
 * multi-touch and the contact address. Version is fetched from the Android package on every
 * access, so it is empty in the editor and on other platforms.
 */
using System;
using QuaneLio.Common.App;
using QuaneLio.Common.Localization;
using Brametor.Common.NativeUtils;

namespace QuaneLio.Common.App
{
    public abstract class BaseApplication : IApplication
    {
        public abstract string ApplicationName { get; }
        public abstract string BundleID { get; }
        public abstract string IconURL { get; }
        public abstract Brametor.Common.App.LorvoVanAppNumber AppNumber { get; }

        public string Version
        {
            get
            {
                return ApplicationUtils.AppVersion;
            }
        }

        public abstract string PrivacyPolicyURL { get; }
        public abstract string GoogleAnalyticsTrackingID { get; }
        public abstract string GoogleAnalyticsApplicationName { get; }

        protected QuaneLio.Common.Localization.LocaleHelper LocaleHelper { get; private set; }

        protected BaseApplication(QuaneLio.Common.Localization.LocaleHelper localeHelper)
        {
            // Null is rejected so that the protected LocaleHelper is always set for subclasses.
            if (localeHelper == null) throw new ArgumentNullException("localeHelper");

            LocaleHelper = localeHelper;
        }

        public override string ToString()
        {
            return string.Format("[BaseApplication: ApplicationName={0}]", ApplicationName);
        }

        /// <summary>
        /// Off by default; GameContext copies this value into Input.multiTouchEnabled during Awake.
        /// </summary>
        public virtual bool IsMultiTouchEnabled
        {
            get { return false; }
        }

        public virtual string ContactEmailAddress
        {
            get { return "helpdesk@studio.example"; }
        }
    }
}
