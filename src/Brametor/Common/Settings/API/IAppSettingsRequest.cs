/*
 * Fetches app settings as a string-keyed dictionary through a success callback or an error
 * callback.
 */
using System;
using System.Collections.Generic;

namespace Brametor.Common.Settings.API
{
    public interface IAppSettingsRequest
    {
        void GetAppSettings(Action<IDictionary<string, object>> successAction, Action errorAction);
    }
}
