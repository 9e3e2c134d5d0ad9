/*
 * Loads localized strings from a JSON text asset under Resources/Strings named after the system
 * language, and falls back to English when that asset is missing. All loading happens once, in the
 * constructor. After that, GetText and Format look up keys and throw LocalizedKeyNotFoundException
 * for unknown ones. For example, SystemLanguage.Spanish loads the Strings/Spanish asset.
 */
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.AppLocalization;
using Brametor.Common.Vendor.JSON;
using UnityEngine;

namespace QuaneLio.Common.Localization
{
    public class LocaleHelper : ILocaleHelper, ISystemLanguageProvider
    {
        private readonly Dictionary<string, string> localizedStrings = new Dictionary<string, string>();
        private readonly SystemLanguage defaultLanguage = SystemLanguage.English;

        private SystemLanguage _currentSystemLanguage;

        public LocaleHelper()
        {
            // If the English asset is also missing, the exception from the fallback leaves the
            // constructor.
            if (!TryLoadLocalizedDictionary())
                LoadDefaultLocalizedDictionary();
        }

        private bool TryLoadLocalizedDictionary()
        {
            try
            {
                // The language is set before loading, so a failed load leaves it to be overwritten
                // by the English fallback.
                CurrentSystemLanguage = GetSystemLanguage();
                LoadLocalizedDictionary(CurrentLanguage);
                return true;
            }
            catch (LocalizedFileNotFoundException e)
            {
                Debug.Log(e.Message);
                Debug.Log(e.StackTrace);
            }
            return false;
        }

        private static SystemLanguage GetSystemLanguage()
        {
            return Application.systemLanguage;
        }

        private void LoadLocalizedDictionary(string languageName)
        {
            // The path is relative to a Resources folder and has no file extension.
            var file = (TextAsset)Resources.Load("Strings/" + languageName, typeof(TextAsset));

            if (file == null)
                throw new LocalizedFileNotFoundException(MakeLocalizedFileNotFoundExceptionMessage(languageName));

            var table = (Hashtable)JSON.JsonDecode(file.text);
            
            // A null decode result loads no strings, so every later lookup throws.
            if (table != null)
                foreach (DictionaryEntry pair in table)
                    localizedStrings.Add((string)pair.Key, (string)pair.Value);
        }

        private static string MakeLocalizedFileNotFoundExceptionMessage(string localizedFilename)
        {
            return string.Format("Localized string file '{0}' not found!", localizedFilename);
        }

        private void LoadDefaultLocalizedDictionary()
        {
            CurrentSystemLanguage = defaultLanguage;
            LoadLocalizedDictionary(CurrentLanguage);
        }

        private string GetLocalizedString(string key)
        {
            if(localizedStrings.ContainsKey(key))
                return localizedStrings[key];

            throw new LocalizedKeyNotFoundException(key, MakeLocalizedKeyNotFoundExceptionMessage(key, CurrentLanguage));
        }

        private static string MakeLocalizedKeyNotFoundExceptionMessage(string key, string language)
        {
            return string.Format("Localized key '{0}' not found inside the loaded '{1}' text asset!", key, language);
        }

        public string GetText(string str)
        {
            return GetLocalizedString(str);
        }

        public string Format(string fmt, params object[] args)
        {
            // The stored value is used as the format string; a value "{0} points" with the
            // argument 5 gives "5 points".
            return string.Format(GetLocalizedString(fmt), args);
        }

        public SystemLanguage CurrentSystemLanguage
        {
            get
            {
                return _currentSystemLanguage;
            }
            set
            {
                _currentSystemLanguage = value;
                // Keeps CurrentLanguage in step with the enum name, such as "English", which is
                // also the asset name that gets loaded.
                CurrentLanguage = _currentSystemLanguage.ToString();
            }
        }
        public string CurrentLanguage { get; private set; }
    }
}
