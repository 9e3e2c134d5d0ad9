/*
 * Fixes the UI language to English, setting both the UILanguage property and the global
 * Localization.language. A null locale helper throws ArgumentNullException.
 */
using QuaneLio.Common.Localization;
using LorvoVan.CrosswordBase.UI.Language;
using System;

namespace LorvoVan.BrametorCrossword.UI
{
    public class UILanguageManager : IUILanguageManager
    {
        public UILanguageManager(LocaleHelper localeHelper)
        {
            if (localeHelper == null)
            {
                throw new ArgumentNullException("localeHelper");
            }

            // Both the property and the global localization setting are set to English, so the two
            // always agree.
            UILanguage = UILanguage.English;
            Localization.language = "English";
        }

        public UILanguage UILanguage
        {
            get;
            // The property is only written in the constructor.
            private set;
        }
    }
}
