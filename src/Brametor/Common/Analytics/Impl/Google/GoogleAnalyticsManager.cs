/*
 * Sets up Google Analytics from the app's settings and logs screens and events through it. The
 * constructor finds the GoogleAnalyticsV4 component named "GAv4" among the context object's
 * children, inactive ones included. It copies the tracking id, bundle id, version and product name
 * onto that component, enables the ad id and activates its object. Logging goes through the plugin
 * singleton, and errors are written to the Unity log instead of thrown.
 */
using QuaneLio.Common.App;
using Brametor.Common.Analytics.API.Google;
using System;
using UnityEngine;

namespace Brametor.Common.Analytics.Impl.Google
{
    public class GoogleAnalyticsManager : IGoogleAnalytics
    {
        public GoogleAnalyticsManager(IApplication application, GameObject context)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var gaComponents = context.GetComponentsInChildren<GoogleAnalyticsV4>(true);
            // Array.Find returns null when no child matches. Initialize then throws on its first
            // assignment, its catch logs the exception, and the object is never activated.
            var gaComponent = Array.Find(gaComponents,
                component => component.name.Equals("GAv4", StringComparison.Ordinal));
            Initialize(application, gaComponent);
        }

        private void Initialize(IApplication application, GoogleAnalyticsV4 googleAnalytics)
        {
            try
            {
                googleAnalytics.androidTrackingCode = application.GoogleAnalyticsTrackingID;
                googleAnalytics.bundleIdentifier = application.BundleID;
                googleAnalytics.bundleVersion = application.Version;
                googleAnalytics.productName = application.GoogleAnalyticsApplicationName;
                googleAnalytics.enableAdId = true;
                // Activation comes last, so the settings are already on the component when Unity
                // runs its activation callbacks.
                googleAnalytics.gameObject.SetActive(true);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void LogScreen(string title)
        {
            try
            {
                GoogleAnalyticsV4.getInstance().LogScreen(title);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
        {
            try
            {
                GoogleAnalyticsV4.getInstance()
                    .LogEvent(eventCategory, eventAction, eventLabel, value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
