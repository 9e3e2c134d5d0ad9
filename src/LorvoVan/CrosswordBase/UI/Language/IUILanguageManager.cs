/*
 * Exposes the UI language, English or Portuguese, as a read-only property.
 */
namespace LorvoVan.CrosswordBase.UI.Language {

    public enum UILanguage {
        English,
        Portuguese
    }

    public interface IUILanguageManager {

        UILanguage UILanguage { get; }

    }

}
