using UnityEngine;

namespace Brametor.Common.Utils
{
    /// <summary>
    /// PlayerPrefs for bool, long and nullable values, stored under the raw key. A missing key reads
    /// false, 0 or null; setting a nullable value to null deletes the key. A long is kept as text, so
    /// ticks keep their full range.
    /// </summary>
    public static class PlayerPrefsHelper
    {
        public static bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool? GetNullableBool(string key)
        {
            return PlayerPrefs.HasKey(key) ? GetBool(key) : (bool?)null;
        }

        public static void SetNullableBool(string key, bool? value)
        {
            if (value.HasValue)
                SetBool(key, value.Value);
            else
                PlayerPrefs.DeleteKey(key);
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static long GetLong(string key)
        {
            long value;
            return long.TryParse(PlayerPrefs.GetString(key, null), out value) ? value : 0;
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString());
        }

        public static long? GetNullableLong(string key)
        {
            return PlayerPrefs.HasKey(key) ? GetLong(key) : (long?)null;
        }

        public static void SetNullableLong(string key, long? value)
        {
            if (value.HasValue)
                SetLong(key, value.Value);
            else
                PlayerPrefs.DeleteKey(key);
        }

        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key, null);
        }

        public static void SetString(string key, string value)
        {
            if (value != null)
                PlayerPrefs.SetString(key, value);
            else
                PlayerPrefs.DeleteKey(key);
        }
    }
}
