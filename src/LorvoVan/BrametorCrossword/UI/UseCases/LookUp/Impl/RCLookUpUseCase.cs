/*
 * The lookup use case for this app. It passes every dependency to LookUpUseCase unchanged and
 * overrides only the default setup, which holds the on/off state, the thresholds and the sites
 * offered for looking up a clue.
 */
using Brametor.Common.Analytics.API;
using Brametor.Common.Ads.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using QuaneLio.Common.Localization;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.LookUp.Impl;
using LorvoVan.CrosswordBase.UseCases.LookUp.Impl;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;
using LorvoVan.CrosswordBase.Statistics.API;
using System.Collections.Generic;

namespace LorvoVan.BrametorCrossword.UI.UseCases.LookUp.Impl
{
    public class RCLookUpUseCase : LookUpUseCase
    {
        public RCLookUpUseCase(IAppSettingsListener appSettings, IAppSession appSession, IAdsManager adsManager,
                               ILocalUserManager localUserManager, ICrosswordGameStatistics statistics, IAnalytics analytics, 
                               IAudioStatusProvider audioStatusProvider, ILookUpUseCaseOutputPort outputPort)
            : base(appSettings, appSession, adsManager, localUserManager, statistics, analytics, audioStatusProvider, outputPort) { }

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PROTECTED METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        protected override ILookUpUseCaseSetup MakeDefaultLookUpUseCaseSetup()
        {
            // In this default, Enabled is false, MinUseCountToShowAds is 4 and
            // MinimumCompletedGames is 2. Each of the five sources has an id, a display name and a
            // URL format string. Judging by the query names, {0} is filled with the clue and {1}
            // with the answer pattern. The third source puts the pattern before the clue, and the
            // last source uses only {0}, so it searches by the clue alone.
            return new LookUpUseCaseSetup
            {
                Enabled = false,
                MinUseCountToShowAds = 4,
                MinimumCompletedGames = 2,
                LookUpSources = new List<ILookUpSource>
                {
                    new LookUpSource("oneacross.com", "OneAcross", "http://www.oneacross.com/cgi-bin/search_banner.cgi?c0={0}&p0={1}"),
                    new LookUpSource("crosswordnexus.com", "Crossword Nexus", "http://www.crosswordnexus.com/finder.php?clue={0}&pattern={1}"),
                    new LookUpSource("onelook.com", "OneLook", "http://www.onelook.com/reverse-dictionary.shtml?s={1}:{0}"),
                    new LookUpSource("crosswordtracker.com", "Crossword Tracker", "http://crosswordtracker.com/search/?clue={0}&answer={1}"),
                    new LookUpSource("google", "Google", "https://www.google.com/search?q={0}"),
                },
            };
        }
    }
}
