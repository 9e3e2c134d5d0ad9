/*
 * Game manager that swaps this app's own parts in at the factory points of the base GameManager.
 * Those parts are an S3-backed pack downloader, a migration helper and a pack-index update use
 * case. The base class decides when each factory method is called and what happens to its result.
 * This class only picks the concrete types and passes on, unchanged, the arguments it receives.
 */
using LorvoVan.CrosswordBase.Controller;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Helpers.Impl;
using LorvoVan.CrosswordBase.Scenes.API;
using Brametor.Common.Ads.API;
using Brametor.Common.Analytics.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Persistence.API;
using Brametor.Common.PushNotifications.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.BrametorCrossword.AWS;
using LorvoVan.BrametorCrossword.Model.Downloaders.Impl;
using LorvoVan.BrametorCrossword.Model.Helpers.Impl;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.UseCases.Impl;
using LorvoVan.BrametorCrossword.Controller.UseCases.Impl;

namespace LorvoVan.BrametorCrossword.Controller.Managers.Impl
{
    public class RCGameManager : GameManager
    {
        /// <summary>
        /// Adds no state of its own. All ten dependencies go straight to the base constructor in
        /// the same order.
        /// </summary>
        public RCGameManager(IAppSettingsListener appSettings, IAppLifecycleManager appLifecycleManager, ITextFileManager textFileManager, IRemoteNotificationManager remoteNotificationManager, IAdsStateProvider adStateProvider, IAdsRemover adsRemover, ICrosswordGameStatistics statistics, ISceneListener sceneListener, IAnalytics analytics, IAudioStatusManager audioManager) : base(appSettings, appLifecycleManager, textFileManager, remoteNotificationManager, adStateProvider, adsRemover, statistics, sceneListener, analytics, audioManager)
        {
        }

        /// <summary>
        /// Each call builds a new RCAWSManager and keeps only its S3Client. The returned
        /// downloader's DownloadPackSetup fixes the bucket and folder that packs are read from.
        /// </summary>
        protected override IPacksDownloader MakeRemotePacksDownloader()
        {
            var rcAWSManager = new RCAWSManager();
            return new BrametorCrosswordAWSS3PacksDownloader(rcAWSManager.S3Client);
        }

        protected override MigrationHelper MakeMigrationHelper(IGetIndexPacksUseCase getIndexPacksUseCase, IGetUserPacksUseCase getUserPacksUseCase, IPackIndexManager packIndexManager, IPackMetadataManager packMetadataManager, ILocalUserManager LocalUserManager)
        {
            // Returns the RC subtype behind the base MigrationHelper type, so callers see only the
            // base API. The five collaborators pass through untouched.
            return new RCMigrationHelper(getIndexPacksUseCase, getUserPacksUseCase, packIndexManager, packMetadataManager, LocalUserManager);
        }

        protected override UpdatePackIndexUseCase MakeUpdatePackIndexUseCase(IPackIndexManager packIndexManager, IPacksDownloader packsDownloader, SavePacksUseCase savePacksUseCase, IUpdateUserPacksUseCase updateUserPacksUseCase)
        {
            // The RC subtype overrides ShufflePuzzlesIfNeeded. The base use case decides when that
            // hook runs.
            return new RCUpdatePackIndexUseCase(packIndexManager, packsDownloader, savePacksUseCase, updateUserPacksUseCase);
        }
    }
}
