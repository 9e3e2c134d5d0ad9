/*
 * Builds the settings URL by joining seven slash-separated segments: two fixed leading segments,
 * the app folder, the ambient folder, "settings", the API version folder and "app_settings.json".
 * For example, BrametorCrossword, Staging and V1 end in
 * "/crossword/staging/settings/v1/app_settings.json".
 */
using System;
using Brametor.Common.App;
using Brametor.Common.Settings.API;

namespace Brametor.Common.Settings.Impl.Http
{
    public static class HTTPAppSettingsURLBuilder
    {
        #region Methods
        public static string Make(LorvoVanAppNumber app, Ambient ambient, APIVersion version)
        {
            return
                string.
                    Format
                            (
                                    "{0}/{1}/{2}/{3}/{4}/{5}/{6}", 
                                    "https://s3.amazonaws.com", 
                                    "files.studio.example", 
                                    GetAppFolder(app), 
                                    GetAmbientFolder(ambient),
                                    "settings",
                                    GetAPIVersionFolder(version), 
                                    "app_settings.json"
                                );
        }

        private static string GetAppFolder(LorvoVanAppNumber app)
        {
            switch (app)
            {
                case LorvoVanAppNumber.KlondikeSolitaire:
                    return "klondikesolitaire";
                case LorvoVanAppNumber.BrametorCrossword:
                    return "crossword";
                case LorvoVanAppNumber.PalavrasCruzadas:
                    return "palavrascruzadas";
                case LorvoVanAppNumber.BrametorMahjong:
                    return "brametormahjong";
                default:
                    // Each mapper throws InvalidOperationException for an unmapped enum value, so
                    // an unsupported app, ambient or version fails inside the
                    // HTTPAppSettingsRequest constructor rather than producing a URL.
                    throw new InvalidOperationException(string.Empty);
            }
        }

        private static string GetAmbientFolder(Ambient ambient)
        {
            switch (ambient)
            {
                case Ambient.Live:
                    return "live";
                case Ambient.Staging:
                    return "staging";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }

        private static string GetAPIVersionFolder(APIVersion version)
        {
            switch (version)
            {
                case APIVersion.V1:
                    return "v1";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }
        #endregion
    }
}
