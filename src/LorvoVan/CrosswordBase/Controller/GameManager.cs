/*
 * Coordinates one player's crossword session: it builds the storage, use-case and purchasing
 * objects in its constructor, then records which pack and puzzle are being played and writes
 * progress, settings and completion back to storage. The user record comes from LocalUserManager
 * and is re-read on each access. Settings, last-played ids and product data are written to that
 * record and saved at once. During a game, the pause, progress and close handlers save the user
 * game and the user, copy score, time and fill progress into the puzzle metadata, and save the
 * pack metadata. Completion is split into UpdateGameCompletedData, which changes data in memory,
 * and PersistGameCompletedData, which writes it, so callers run them in that order.
 */
using System;
using System.Linq;
using Brametor.Common.Analytics.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Persistence.API;
using Brametor.Common.PushNotifications.API;
using Brametor.Common.Purchasing.Impl.RemoveAds;
using Brametor.Common.Ads.API;
using Brametor.Common.Settings.API;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Managers;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Impl;
using LorvoVan.CrosswordBase.Model.Loaders.API;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Helpers.Impl;
using LorvoVan.CrosswordBase.Model.Loaders.Impl;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Storage.API;
using LorvoVan.CrosswordBase.Storage.Impl;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Controller.Managers.API;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Managers;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Storage;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.Index.Impl;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Controller.UseCases.Impl;
using LorvoVan.CrosswordBase.UseCases.UserAnalytics.API;
using LorvoVan.CrosswordBase.UseCases.UserAnalytics.Impl;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Downloaders.Impl;
using LorvoVan.CrosswordBase.Model.Downloaders.Local.Impl;
using LorvoVan.CrosswordBase.Purchasing.Impl.Products;
using LorvoVan.CrosswordBase.Scenes.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.BrametorCrossword.Purchasing.Impl;

namespace LorvoVan.CrosswordBase.Controller
{
	public abstract class GameManager : IGameManager
	{
		LorvoVan.CrosswordBase.Model.Packs.Metadata.API.IPackMetadata _currentPack;
		LorvoVan.CrosswordBase.Controller.API.IPackGameIntent _currentGame;
		/// <summary>
		/// Mirrors the user's LockCorrectWords, ShowAnswerLength and ShowErrors values; it is built
		/// at the end of the constructor from the user, and the three setters below update both
		/// copies so GameOptions agrees with the saved user.
		/// </summary>
		LorvoVan.CrosswordBase.Controller.Impl.GameOptionsProvider _gameOptions;

		readonly LorvoVan.CrosswordBase.Storage.API.ICrosswordPuzzleStorage crosswordPuzzleStorage;
		readonly LorvoVan.CrosswordBase.Controller.API.IPackMetadataManager packMetadataManager;
		readonly LorvoVan.CrosswordBase.Statistics.API.ICrosswordGameStatistics statistics;
		readonly LorvoVan.CrosswordBase.Model.UserData.API.Managers.IUserGameManager userGameManager;
		readonly LorvoVan.CrosswordBase.Model.Loaders.API.IAcrossPuzzleLoader acrossPuzzleLoader;
		readonly Brametor.Common.Audio.API.IAudioStatusManager audioManager;

        public Brametor.Common.PushNotifications.API.IRemoteNotificationManager RemoteNotificationManager { get; private set; }
        public LorvoVan.CrosswordBase.Controller.Managers.API.IUserScoreManager UserScoreManager { get; private set; }
        public LorvoVan.CrosswordBase.Purchasing.API.Products.IUserProductsManager UserProductsManager { get; private set; }
		/// <summary>
		/// Setting a pack marks it opened and saves its metadata straight away; assigning null only
		/// clears the field and saves nothing.
		/// </summary>
		public LorvoVan.CrosswordBase.Model.Packs.Metadata.API.IPackMetadata CurrentPack
		{
			get 
			{
				return _currentPack;
			}
			set
			{
				_currentPack = value;
				if(_currentPack != null)
				{
					_currentPack.Opened = true; 
					packMetadataManager.Save(_currentPack);
				}
			}
		}

		/// <summary>
		/// Both last-played ids are stored on the user record, and only the CurrentGame setter
		/// assigns them, then saves the user.
		/// </summary>
		public string LastPlayedPuzzleId 
		{
			get
			{
				return currentUser.LastPlayedPuzzleId;
			}
			private set
			{
				currentUser.LastPlayedPuzzleId = value;
			}
		}

		public string LastPlayedPackId
		{
			get
			{
				return currentUser.LastPlayedPackId;
			}
			private set
			{
				currentUser.LastPlayedPackId = value;
			}
		}

		/// <summary>
		/// Each user-backed setting below writes the new value to the user record and saves it at
		/// once, so a change survives a restart without any later save.
		/// </summary>
		public bool GameTimerEnabled
		{
			get
			{
				return currentUser.TimerEnabled;
			}
			set
			{
				currentUser.TimerEnabled = value;
				SaveCurrentUser();
			}
		}

		public bool CellAnimationsEnabled
		{
			get
			{
				return currentUser.CellAnimationsEnabled;
			}
			set
			{
				currentUser.CellAnimationsEnabled = value;
				SaveCurrentUser();
			}
		}

		public bool SkipFilledCells
		{
			get
			{
				return currentUser.SkipFilledCells;
			}
			set
			{
				currentUser.SkipFilledCells = value;
				SaveCurrentUser();
			}
		}

		/// <summary>
		/// Besides saving the user, this also updates _gameOptions so a running game sees the new
		/// value through GameOptions.
		/// </summary>
		public bool ShowAnswerLength
		{
			get
			{
				return currentUser.ShowAnswerLength;
			}
			set
			{
				currentUser.ShowAnswerLength = value;
				_gameOptions.ShowAnswerLength = value;
				SaveCurrentUser();
			}
		}

        public bool SoundsEnabled
        {
            get
            {
                return audioManager.AudioEnabled;
            }
            set
            {
                // SetAudioEnabled is called only when the value really changes, so setting the
                // current state again does nothing.
                if(value != audioManager.AudioEnabled)
                {
                    audioManager.SetAudioEnabled(value, true); 
                }
            }
        }

        public bool LockCorrectWords
        {
            get
            {
                return currentUser.LockCorrectWords;
            }
            set
            {
                currentUser.LockCorrectWords = value;
                _gameOptions.LockCorrectWords = value;
                SaveCurrentUser();
            }
        }

        public bool ShowErrors
        {
            get
            {
                return currentUser.ShowErrors;
            }
            set
            {
                currentUser.ShowErrors = value;
                _gameOptions.ShowErrors = value;
                SaveCurrentUser();
            }
        }
        
        public LorvoVan.CrosswordBase.Model.Filters.API.ShowPacksFilter ShowPacksFilter
        {
            get
            {
                return currentUser.ShowPacksFilter;
            }
            set
            {
                currentUser.ShowPacksFilter = value;
                SaveCurrentUser();
            }
        }

        /// <summary>
        /// Returns the first uncompleted puzzle after the current one in pack order, or null if
        /// every later puzzle is completed; it does not wrap round to earlier puzzles. Example:
        /// with puzzles A, B, C, D, current B and C completed, it returns D.
        /// </summary>
        public LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata NextPuzzle
        {
            get
            {
                if(CurrentGame == null)
                {
                    throw new InvalidOperationException("CurrentGame is null");
                }

                LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata nextPuzzle = null;
                var puzzlesMetadatas = CurrentPack.PuzzleMetadatas;
                // If the current puzzle is not in the list, IndexOf gives -1 and the search starts
                // at the first puzzle.
                var idxPlayedPuzzle = puzzlesMetadatas.IndexOf(CurrentGame.PuzzleMetadata);
                for(int idxPuzzle = idxPlayedPuzzle+1; idxPuzzle < puzzlesMetadatas.Count ; idxPuzzle++)
                {
                    var puzzleMetadata = puzzlesMetadatas[idxPuzzle];
                    if(puzzleMetadata.Completed == false)
                    {
                        nextPuzzle = puzzleMetadata;
                        break;
                    }
                }

                return nextPuzzle;
            }
        }

		/// <summary>
		/// Sets CurrentGame, which also stores the last-played ids and saves the user. A puzzle
		/// completed at least once is started with false as the third constructor argument, and a
		/// puzzle never completed with true.
		/// </summary>
		public void NotifyWillPlayPuzzle(LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata puzzleToPlay)
		{
            if (puzzleToPlay.CompleteCount > 0)
            {
                CurrentGame = new LorvoVan.CrosswordBase.Controller.Impl.PackGameIntent(CurrentPack, puzzleToPlay, false, true);
                // A replayed puzzle that is still marked completed is reset: its flag, score and
                // fill progress are cleared and its saved user game is deleted. CompleteCount is
                // kept, so the puzzle stays counted as completed before.
                if (puzzleToPlay.Completed)
                {
                    puzzleToPlay.Completed = false;
                    puzzleToPlay.Score = 0;
                    puzzleToPlay.FillProgress = 0;
                    // The metadata reset above is made in memory only; this method saves no pack
                    // metadata itself.
                    userGameManager.DeleteUserGame(currentUser.UserID, puzzleToPlay.PuzzleId);
                }
            }
            else
            {
                CurrentGame = new LorvoVan.CrosswordBase.Controller.Impl.PackGameIntent(CurrentPack, puzzleToPlay, true, true);
            }
        }
			
		/// <summary>
		/// A view-only intent passes false for both flags, so NotifyGameStarted records no start
		/// statistic for it.
		/// </summary>
		public void NotifyWillViewPuzzle(LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata puzzleToView)
		{
			CurrentGame = new LorvoVan.CrosswordBase.Controller.Impl.PackGameIntent(CurrentPack, puzzleToView, false, false);
		}

		public LorvoVan.CrosswordBase.Model.UserData.API.IUserGame LoadUserGame(LorvoVan.CrosswordBase.Model.Entities.API.IAcrossPuzzle srcModelPuzzle)
		{
			return userGameManager.LoadUserGame(currentUser.UserID, srcModelPuzzle);
		}

		/// <summary>
		/// Reads the stored puzzle by its id and converts it into the across-puzzle model that
		/// gameplay uses.
		/// </summary>
		public LorvoVan.CrosswordBase.Model.Entities.API.IAcrossPuzzle LoadAcrossPuzzle(LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata puzzleMetadata)
		{
			var crosswordPuzzle = crosswordPuzzleStorage.Load((puzzleMetadata.PuzzleId));
			return acrossPuzzleLoader.LoadAcrossPuzzle(crosswordPuzzle);
		}

        public void NotifyGameStarted(LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, LorvoVan.CrosswordBase.Model.UserData.API.IUserGame userGame)
		{
			// Start statistics are recorded only for playable intents.
			if(game.Playable)
			{
				statistics.NotifyGameStarted(game.PuzzleMetadata);
			}
		}

		/// <summary>
		/// The user game is saved first, then the user, then the user game's score, time and fill
		/// progress are copied into the puzzle metadata, and last the pack metadata is saved so the
		/// copied values reach storage.
		/// </summary>
		public void NotifyGamePaused(LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, LorvoVan.CrosswordBase.Model.UserData.API.IUserGame userGame)
		{
			//We need to save the userGame progress status in order to be able to continue when app is closed.
			userGameManager.SaveUserGame(userGame);
			SaveCurrentUser();

			UpdateGamePuzzleMetadata(game.PuzzleMetadata, userGame);
			packMetadataManager.Save(game.PackMetadata);
		}

		public void NotifyGameClosed(LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, LorvoVan.CrosswordBase.Model.UserData.API.IUserGame userGame)
		{
            //We need to save the userGame progress status in order to be able to continue when app is closed.  
            userGameManager.SaveUserGame(userGame);
            SaveCurrentUser();

            UpdateGamePuzzleMetadata(game.PuzzleMetadata, userGame);
            packMetadataManager.Save(game.PackMetadata);
		}

        /// <summary>
        /// Changes data in memory only: records the completion statistic, copies the final results
        /// into the puzzle metadata, sets Completed and raises CompleteCount.
        /// PersistGameCompletedData must follow for anything to be stored.
        /// </summary>
        public void UpdateGameCompletedData(LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, IUserGame userGame)
        {
            statistics.NotifyGameCompleted(game.PuzzleMetadata);
            UpdateGamePuzzleMetadata(game.PuzzleMetadata, userGame, markAsCompleted: true);
        }

        /// <summary>
        /// Writes what UpdateGameCompletedData changed; it does not copy results into the metadata
        /// itself, so calling it on its own saves the pack without the completion.
        /// </summary>
        public void PersistGameCompletedData(LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, IUserGame userGame)
        {
            userGameManager.SaveUserGame(userGame);
            SaveCurrentUser();

            packMetadataManager.Save(game.PackMetadata);
        }

        /// <summary>
        /// Progress changes take the same save path as a pause.
        /// </summary>
        public void NotifyGameProgressChanged (LorvoVan.CrosswordBase.Controller.API.IPackGameIntent game, LorvoVan.CrosswordBase.Model.UserData.API.IUserGame userGame)
		{
			NotifyGamePaused(game, userGame);
		}

        /// <summary>
        /// Gives a newly bought pack an offset based on how many owned packs sort after it by
        /// Number. Example: owned numbers 1, 3 and 5 and bought number 2 sort as 1, 2, 3, 5; the
        /// last index is 3 and the bought pack sits at 1, so the gap is 2 and Offset becomes 3.
        /// </summary>
        public void HandlePackPurchased(IPackMetadata packMetadata)
        {
            var updatedUserPacks = GetUserPacksUseCase.LastUserPacks;
            // LastUserPacks is a copy, so the purchased pack is added to this list only, to find
            // where it sorts.
            updatedUserPacks.Add(packMetadata);
            var orderedPackAccordingIndex = updatedUserPacks.OrderBy(pm => pm.Number).ToList();
            int lastPackIndex = orderedPackAccordingIndex.Count - 1;
            // IndexOf finds the first match, so if the pack is already in the list, the earlier
            // entry decides the position.
            int currentPackPosition = orderedPackAccordingIndex.IndexOf(packMetadata);
            var offsetNecessary = lastPackIndex - currentPackPosition;
            // When the bought pack sorts last, the gap is 0, and the offset is neither changed nor
            // saved.
            if (offsetNecessary > 0)
            {
                int newPackOffset = offsetNecessary + 1;
                packMetadata.Offset = newPackOffset;
                packMetadataManager.Save(packMetadata);
            }
        }

        public void ActivateEasterEgg()
        {
            // Sends the remote-notification tag "debug" with the value "true".
            RemoteNotificationManager.SendTag("debug", "true");
        }
		
		/// <summary>
		/// Copies the user game's score, total time and fill progress into the puzzle metadata.
		/// Only when markAsCompleted is set does it also mark the puzzle completed and add one to
		/// CompleteCount; NotifyWillPlayPuzzle later reads that count to tell a replay from a first
		/// play.
		/// </summary>
		void UpdateGamePuzzleMetadata(LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata puzzle, LorvoVan.CrosswordBase.Model.UserData.API.IUserGame userGame, bool markAsCompleted = false)
		{
            puzzle.Score = userGame.Score;
			puzzle.TotalTimeMs = userGame.TotalMilliseconds;
			puzzle.FillProgress = userGame.FillProgress;
            if (markAsCompleted)
            {
                puzzle.Completed = true;
                puzzle.CompleteCount++;
            }
		}

		/// <summary>
		/// Saves whatever user record LocalUserManager currently holds; every user-backed setter
		/// and the CurrentGame setter go through here.
		/// </summary>
		void SaveCurrentUser()
		{
		    LocalUserManager.Save();
		}

		/// <summary>
		/// The order of the steps below matters: LocalUserManager is created before anything that
		/// reads currentUser, the index and metadata managers before the use cases that take them,
		/// migration runs once the pack use cases exist, and _gameOptions is built last from the
		/// user's settings.
		/// </summary>
		protected GameManager(
			Brametor.Common.Settings.API.IAppSettingsListener appSettings, 
			Brametor.Common.Lifecycle.API.IAppLifecycleManager appLifecycleManager, 
			Brametor.Common.Persistence.API.ITextFileManager textFileManager,
			Brametor.Common.PushNotifications.API.IRemoteNotificationManager remoteNotificationManager,
			Brametor.Common.Ads.API.IAdsStateProvider adStateProvider,
			Brametor.Common.Ads.API.IAdsRemover adsRemover,
			LorvoVan.CrosswordBase.Statistics.API.ICrosswordGameStatistics statistics,
            LorvoVan.CrosswordBase.Scenes.API.ISceneListener sceneListener,
            Brametor.Common.Analytics.API.IAnalytics analytics,
            Brametor.Common.Audio.API.IAudioStatusManager audioManager)
		{
            // Each of these checked arguments throws ArgumentNullException when null, before any
            // object is built.
            if (appSettings == null) {throw new ArgumentNullException("appSettings");}
            if (appLifecycleManager == null) {throw new ArgumentNullException("appLifecycleManager");}
            if (textFileManager == null) {throw new ArgumentNullException("textFileManager");}
			if (remoteNotificationManager == null) {throw new ArgumentNullException("remoteNotificationManager");}
			if (statistics == null) {throw new ArgumentNullException("statistics");}
			if (adStateProvider == null) {throw new ArgumentNullException("adStateProvider");}
			if (adsRemover == null) {throw new ArgumentNullException("adsRemover");}
            if (analytics == null) {throw new ArgumentNullException("analytics");}
            if (audioManager == null) {throw new ArgumentNullException("audioManager");}

            this.RemoteNotificationManager = remoteNotificationManager;
			this.statistics = statistics;
			this.audioManager = audioManager;

            //User Manager
            this.LocalUserManager = new LocalUserManager(new LocalUserStorage(textFileManager));

            //Index Manager
            PackIndexManager = new PackIndexManager(textFileManager);

			// The abstract factory methods are called from this base constructor, so an override
			// runs before the derived class's own constructor body and cannot rely on fields that
			// body sets.
			var remotePacksDownloader = MakeRemotePacksDownloader();

			var bundleDownloader = new BundleResourcesPacksDownloader();

            // The proxy is given the bundled downloader, the remote downloader and the pack index
            // manager together.
            var packsDownloader = new PacksDownloaderProxy(
                bundleDownloader,
                remotePacksDownloader, PackIndexManager); 

            //Metadata Manager
            packMetadataManager = new PackMetadataManager(new PackMetadataStorage(textFileManager));

			//Puzzle Storage
            crosswordPuzzleStorage = new CrosswordPuzzleStorage(textFileManager);

			//UseCase for saving packs
			var savePacksUseCase = new LorvoVan.CrosswordBase.Controller.UseCases.Impl.SavePacksUseCase(packMetadataManager, crosswordPuzzleStorage);

            userGameManager = new UserGameManager(new UserGameStorage(textFileManager));
            acrossPuzzleLoader = new AcrossPuzzleLoader();

            //ScoreManager, responsible for providing a simple way to manage an user's score
            this.UserScoreManager = new UserScoreManager(currentUser);

            //UseCase for granting users access to pack list
            GetUserPacksUseCase = new GetUserPacksUseCase(LocalUserManager.CurrentUser, packMetadataManager);
            // Both pack-list use cases share the same packMetadataManager, so they read the same
            // pack metadata.
            GetIndexPacksUseCase = new GetIndexPacksUseCase(PackIndexManager, packMetadataManager);

            GameplayAppearanceUseCase = new ManageGameplayAppearanceUseCase(LocalUserManager, statistics);
            UserAnalyticsUseCase = new UserAnalyticsUseCase(analytics, LocalUserManager.CurrentUser, statistics, audioManager);

            var addUserPacksUseCase = new AddUserPacksUseCase(LocalUserManager);

            var updateUserPacksUseCase = new UpdateUserPacksUseCase(LocalUserManager, PackIndexManager, addUserPacksUseCase);

            var updatePackIndexUseCase = MakeUpdatePackIndexUseCase(PackIndexManager, packsDownloader, savePacksUseCase, updateUserPacksUseCase);

            // Migration runs inside the constructor, after the pack use cases exist and before
            // purchasing and refresh are set up.
            var migrationHelper = MakeMigrationHelper(GetIndexPacksUseCase, GetUserPacksUseCase, PackIndexManager, packMetadataManager, LocalUserManager);
			migrationHelper.MigrateIfNeeded();

            //Products
            var iapManager = new BrametorCrosswordIAPManager(analytics, appSettings);
            var removeAdsProductActivator = new RemoveAdsProductActivator(adsRemover);
            // The products manager is given LocalUserManager together with the pack-update and
            // remove-ads activators.
            UserProductsManager = new RCUserProductsManager (iapManager, LocalUserManager, updateUserPacksUseCase, removeAdsProductActivator, iapManager.RemoveAdsProductId, analytics);

            // The refresh use case is built last among the use cases because it needs the
            // pack-index update and the products manager made above.
            RefreshPacksUseCase = new RefreshPacksUseCase(updatePackIndexUseCase, appLifecycleManager, sceneListener, UserProductsManager);

			// These three getters read the user record, which LocalUserManager loads or creates on
			// first access if that has not happened yet.
			_gameOptions = new GameOptionsProvider (LockCorrectWords, ShowAnswerLength, ShowErrors);
		}

		/// <summary>
		/// Derived classes supply the remote downloader, the migration helper and the pack-index
		/// update use case.
		/// </summary>
		protected abstract LorvoVan.CrosswordBase.Model.Downloaders.API.IPacksDownloader MakeRemotePacksDownloader();
        protected abstract LorvoVan.CrosswordBase.Model.Helpers.Impl.MigrationHelper MakeMigrationHelper(LorvoVan.CrosswordBase.Controller.UseCases.API.IGetIndexPacksUseCase getIndexPacksUseCase, LorvoVan.CrosswordBase.Controller.UseCases.API.IGetUserPacksUseCase getUserPacksUseCase, LorvoVan.CrosswordBase.Controller.Index.API.IPackIndexManager packIndexManager, LorvoVan.CrosswordBase.Controller.API.IPackMetadataManager packMetadataManager, LorvoVan.CrosswordBase.Controller.API.ILocalUserManager LocalUserManager);
        protected abstract LorvoVan.CrosswordBase.Controller.UseCases.Impl.UpdatePackIndexUseCase MakeUpdatePackIndexUseCase(LorvoVan.CrosswordBase.Controller.Index.API.IPackIndexManager packIndexManager, LorvoVan.CrosswordBase.Model.Downloaders.API.IPacksDownloader packsDownloader, LorvoVan.CrosswordBase.Controller.UseCases.Impl.SavePacksUseCase savePacksUseCase, LorvoVan.CrosswordBase.Controller.UseCases.API.IUpdateUserPacksUseCase updateUserPacksUseCase);


		/// <summary>
		/// The current intent is set only through NotifyWillPlayPuzzle and NotifyWillViewPuzzle.
		/// </summary>
		public LorvoVan.CrosswordBase.Controller.API.IPackGameIntent CurrentGame
		{
			get
			{
				return _currentGame;
			}

			private set
			{
				_currentGame = value;
				// The last-played puzzle and pack ids follow the intent, with null stored for both
				// when it is cleared, and the user is saved each time it is set.
				LastPlayedPuzzleId = _currentGame != null ? _currentGame.PuzzleMetadata.PuzzleId : null;
				LastPlayedPackId = _currentGame != null ? _currentGame.PackMetadata.PackId : null;
				SaveCurrentUser ();
			}
		}

		public LorvoVan.CrosswordBase.Controller.API.IGameOptions GameOptions
		{ 
			get 
			{ 
				return _gameOptions;
			}
		}

		public LorvoVan.CrosswordBase.Controller.API.ILocalUserManager LocalUserManager
		{ 
			get;
			private set;
		}

		public LorvoVan.CrosswordBase.Controller.UseCases.API.IRefreshPacksUseCase RefreshPacksUseCase
		{ 
			get;
			private set;
		}

		public LorvoVan.CrosswordBase.Controller.UseCases.API.IGetUserPacksUseCase GetUserPacksUseCase
		{ 
			get;
			private set;
		}

		public LorvoVan.CrosswordBase.Controller.UseCases.API.IGetIndexPacksUseCase GetIndexPacksUseCase
		{ 
			get;
			private set;
		}

		public LorvoVan.CrosswordBase.Controller.Index.API.IPackIndexManager PackIndexManager
		{ 
			get;
			private set;
		}

		public LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.Impl.ManageGameplayAppearanceUseCase GameplayAppearanceUseCase
		{ 
			get;
			private set;
		}

        public LorvoVan.CrosswordBase.UseCases.UserAnalytics.API.IUserAnalyticsUseCase UserAnalyticsUseCase
        { 
            get;
            private set;
        }

        /// <summary>
        /// Goes through LocalUserManager on each access rather than keeping its own copy.
        /// </summary>
        private LorvoVan.CrosswordBase.Model.API.ILocalUser currentUser 
        {
            get
            {
                return LocalUserManager.CurrentUser;
            }
        }
	}
}
