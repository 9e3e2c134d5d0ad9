/*
 * Fetches the settings document for one app, ambient, platform and device over HTTP.
 * GetAppSettings starts a coroutine that downloads the URL from HTTPAppSettingsURLBuilder. The
 * coroutine then runs the text through AppSettingsJsonResponseParser, decodes it, and passes a
 * string-keyed dictionary to successAction. A download error or any exception during handling goes
 * to errorAction instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Brametor.Common.App;
using Brametor.Common.Vendor.JSON;
using Brametor.Common.Settings.API;

namespace Brametor.Common.Settings.Impl.Http
{
    public class HTTPAppSettingsRequest : IAppSettingsRequest
    {
        #region Members
        private readonly string url;
        private readonly AppSettingsJsonResponseParser parser;
        #endregion

        #region Methods
        public HTTPAppSettingsRequest(LorvoVanAppNumber app, Ambient ambient, Platform platform, QuaneLio.Common.App.DeviceType device)
        {
            this.url = HTTPAppSettingsURLBuilder.Make(app, ambient, APIVersion.V1);

            parser = new AppSettingsJsonResponseParser(platform, device);
        }

        public void GetAppSettings(Action<IDictionary<string, object>> successAction, Action errorAction)
        {
            // The download runs as a coroutine handed to Task, so this returns before either
            // callback runs.
            new Task(PerformHTTPGetRequest(successAction, errorAction), true);
        }

        IEnumerator PerformHTTPGetRequest(Action<IDictionary<string, object>> successAction, Action errorAction)
        {
            LogLoading();

            var wwwGet = new WWW(url);
            while (!wwwGet.isDone) yield return null;

            if (!string.IsNullOrEmpty(wwwGet.error))
            {
                LogError(wwwGet.error);
                errorAction.InvokeSafely();
            }
            else
            {
                HandleRequestResponse(wwwGet.text, successAction, errorAction);
            }
        }

        void HandleRequestResponse(string jsonResponse, Action<IDictionary<string, object>> successAction, Action errorAction)
        {
            try
            {
                // Log response
                LogResponse(jsonResponse);

                // Parse returns "{}" instead of throwing on unreadable JSON, so such a response
                // still reaches successAction, as an empty dictionary.
                var parsedJsonResponse = parser.Parse(jsonResponse);
                var appSettings = (Hashtable)JSON.JsonDecode(parsedJsonResponse);

                var dictionary = appSettings.Cast<DictionaryEntry>().ToDictionary(kvp => (string)kvp.Key, kvp => kvp.Value);
                successAction.InvokeSafely<IDictionary<string, object>>(dictionary);

            }
            catch (Exception ex)
            {
                LogError(ex.ToString());
                errorAction.InvokeSafely();
            }
        }

        #region Logging
        private void LogLoading()
        {
        }

        private void LogResponse(string response)
        {
        }

        private void LogError(string error)
        {
        }
        #endregion
        #endregion
    }
}
