/*
 * Keeps the app settings as a string-keyed dictionary. At construction it loads them from a JSON
 * copy in PlayerPrefs, so values are available before any network call. On each app start or
 * resume it asks the factory for a new request, unless one is already pending. On success the
 * dictionary is replaced, saved back to PlayerPrefs, and SettingsUpdated is raised. The extension
 * methods read the "use_cases" and "products_ids" entries through Get and return empty results
 * when those entries are missing or malformed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.App;
using System.Linq;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl.Http;
using Brametor.Common.Lifecycle.API;

namespace Brametor.Common.Settings.Impl
{
    public class AppSettingsListener : IAppSettingsListener
    {
        #region Events
        public event EventHandler SettingsUpdated;
        #endregion

        #region Members
        /// <summary>
        /// The lock guards only currentAppSettingsRequest; currentAppSettings is replaced without
        /// it.
        /// </summary>
        readonly object _syncRoot = new object();
        IDictionary<string, object> currentAppSettings;
        IAppSettingsRequest currentAppSettingsRequest;
        readonly IAppSettingsRequestFactory appSettingsRequestFactory;
        const string serializedAppSettingsKey = "mobi.lorvovan.common.appsettings.serializedAppSettings";
        #endregion

        #region Methods
        public AppSettingsListener(IAppLifecycleManager lifecycleManager, IAppSettingsRequestFactory appSettingsRequestFactory)
        {
            if (lifecycleManager == null)
            {
                throw new ArgumentNullException("lifecycleManager");
            }
            if (appSettingsRequestFactory == null)
            {
                throw new ArgumentNullException("appSettingsRequestFactory");
            }
            RegisterForLifecycleManagerEvents(lifecycleManager);
            this.appSettingsRequestFactory = appSettingsRequestFactory;
            // If nothing was saved, this starts as an empty dictionary, so Get returns defaults
            // until a request succeeds.
            currentAppSettings = DeserializeFromDisk();
        }

        static IDictionary<string, object> DeserializeFromDisk()
        {
            if (UnityEngine.PlayerPrefs.HasKey(serializedAppSettingsKey))
            {
                var decodedAppSettings = Vendor.JSON.JSON.JsonDecode(UnityEngine.PlayerPrefs.GetString(serializedAppSettingsKey)) as Hashtable;

                // Converts the decoded JSON object into a dictionary; a non-string key would throw
                // InvalidCastException here.
                return decodedAppSettings.Cast<DictionaryEntry>().ToDictionary(kvp => (string)kvp.Key, kvp => kvp.Value);
            }
            return new Dictionary<string, object>();
        }

        void RegisterForLifecycleManagerEvents(IAppLifecycleManager lifecycleManager)
        {
            lifecycleManager.AppStarted += HandleAppStarted;
            lifecycleManager.AppResumed += HandleAppResumed;
        }

        void HandleAppStarted(object sender, EventArgs e)
        {
            UpdateAppSettingsValues();
        }

        void HandleAppResumed(object sender, EventArgs e)
        {
            UpdateAppSettingsValues();
        }

        void UpdateAppSettingsValues()
        {
            lock (_syncRoot)
            {
                // Only one request is in flight at a time: a start or resume that arrives while
                // one is pending is ignored, and the pending request's result serves it.
                if (currentAppSettingsRequest == null)
                {
                    currentAppSettingsRequest = appSettingsRequestFactory.MakeAppSettingsRequest();

                    currentAppSettingsRequest.GetAppSettings(HandleAppSettingsReceived, HandleAppSettingsUpdateFailed);
                }
            }
        }

        void HandleAppSettingsReceived(IDictionary<string, object> appSettings)
        {
            currentAppSettings = appSettings;

            SerializeToDisk(appSettings);

            // The pending request is cleared only after subscribers run, so a refresh triggered
            // from a SettingsUpdated handler is ignored.
            OnSettingsUpdated(EventArgs.Empty);

            lock (_syncRoot)
            {
                currentAppSettingsRequest = null;
            }
        }

        static void SerializeToDisk(IDictionary<string, object> appSettings)
        {
            var serializedAppSettings = Vendor.JSON.JSON.JsonEncode(new Hashtable((IDictionary)appSettings));
            UnityEngine.PlayerPrefs.SetString(serializedAppSettingsKey, serializedAppSettings);
        }

        void HandleAppSettingsUpdateFailed()
        {
            lock (_syncRoot)
            {
                currentAppSettingsRequest = null;
            }
        }

        protected virtual void OnSettingsUpdated(EventArgs e)
        {
            var handler = SettingsUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public T Get<T>(string columnName)
        {
            T value = default(T);
            // The cast is an exact cast or unbox, not a conversion, so a value stored as another
            // type yields default(T) instead of throwing; a missing key yields default(T) too.
            if (currentAppSettings.ContainsKey(columnName))
            {
                try
                {
                    value = (T)currentAppSettings[columnName];
                }
                catch
                {
                }
            }
            return value;
        }
        #endregion
    }

    public static class AppSettingsListenerExtensions
    {
        public static Hashtable GetUseCase(this IAppSettingsListener appSettings, string useCaseName)
        {
            try
            {
                // "use_cases" must be a list of objects; the first one whose "name" equals
                // useCaseName is returned, and a missing key makes Cast throw, which gives null.
                var useCases = appSettings.Get<ArrayList>("use_cases").Cast<Hashtable>();
                return useCases.FirstOrDefault(uc => Equals(uc["name"], useCaseName));
            }
            catch
            {
            }
            return null;
        }

        public static bool IsUseCaseEnabled(this IAppSettingsListener appSettings, string useCaseName)
        {
            try
            {
                var useCase = GetUseCase(appSettings, useCaseName);
                if (useCase != null)
                {
                    // A missing "enabled" value counts as false; a non-bool value throws on the
                    // cast and is caught, also giving false.
                    return (bool?)useCase["enabled"] ?? false;
                }
            }
            catch
            {
            }
            return false;
        }

        public static IList<string> GetProductsIds(this IAppSettingsListener appSettings)
        {
            IList<string> productsIds = null;

            try
            {
                // A missing key makes Get return null, and Cast then throws, so the caller gets an
                // empty list rather than null.
                productsIds = appSettings.Get<ArrayList>("products_ids").Cast<string>().ToList();
            }
            catch
            {
                productsIds = new List<string>();
            }

            return productsIds;
        }
    }
}
