/*
 * Typed lookup of a setting by column name, with an event raised when settings update.
 */
using System;

namespace Brametor.Common.Settings.API
{
    public interface IAppSettingsListener
    {
        event EventHandler SettingsUpdated;

        T Get<T>(string columnName);
    }
}
