/*
 * Gameplay scene that plugs this app's lookup and cross-promotion use cases into GameplayBase.
 * Each factory method gathers its dependencies from CrosswordContextBase, from GameManager, or
 * from the AdsManager and Analytics members that come from the base. Each method then builds the
 * concrete use case around the presenter it is given.
 */
using Brametor.Common.Ads.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Analytics.API;
using Brametor.Common.Analytics.Impl;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UseCases.CrossPromotion.API;
using QuaneLio.Common.Localization;
using LorvoVan.CrosswordBase.Audio;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Authors.API;
using LorvoVan.CrosswordBase.Model.LookUp.Impl;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;
using LorvoVan.CrosswordBase.UseCases.LookUp.Impl;
using LorvoVan.CrosswordBase.UI.Scenes;
using LorvoVan.CrosswordBase.UI.UseCases.CrossPromotion.Impl;
using UnityEngine;

namespace LorvoVan.BrametorCrossword.UI.Scenes
{
    public class Gameplay : GameplayBase
    {
        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PROTECTED METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        protected override LookUpUseCase MakeLookUpUseCase(ILookUpUseCaseOutputPort presenter)
        {
            // All dependencies are read at the moment the use case is created, so this method
            // depends on the context and GameManager already being set up.
            IAppSettingsListener appSettings = CrosswordContextBase.AppSettingsListener;
            IAppSession appSession = CrosswordContextBase.AppLifecycleManager.Session;
            ILocalUserManager localUserManager = GameManager.LocalUserManager;
            ICrosswordGameStatistics statistics = CrosswordContextBase.CrosswordGameStatistics;
            CrosswordAudioManager audioManager = CrosswordContextBase.AudioManager;

            // The audio manager is passed as the IAudioStatusProvider that RCLookUpUseCase
            // expects. That class's default setup defines the lookup sources.
            return new UseCases.LookUp.Impl.RCLookUpUseCase(appSettings, appSession, AdsManager, localUserManager, statistics, Analytics, audioManager, presenter);
        }

        protected override ICrossPromotionAdUseCaseInputPort MakeCrossPromotionAdUseCase(ICrossPromotionAdUseCaseOutputPort presenter)
        {
            LocaleHelper localeHelper = CrosswordContextBase.LocaleHelper;
            IAppSettingsListener appSettings = CrosswordContextBase.AppSettingsListener;
            ICrosswordGameStatistics gameStatistics = CrosswordContextBase.CrosswordGameStatistics;

            // Only AdsManager.State is passed to the dependencies object, not the ads manager
            // itself.
            CrossPromotionAdUseCaseDependencies deps = new CrossPromotionAdUseCaseDependencies(localeHelper, AdsManager.State, appSettings, gameStatistics, false);
            // The concrete use case fixes the source app and the list of promoted apps.
            return new UseCases.CrossPromotion.Impl.BrametorCrosswordCrossPromotionAdUseCase(deps, presenter);
        }
    }
}
