/*
 * Declares the application-wide game facade. It holds user preference toggles, the current pack
 * and game, puzzle and user-game loading, lifecycle notifications, and the use cases and managers
 * other code reaches through it. A game goes through LoadAcrossPuzzle, whose result is the
 * argument to LoadUserGame. The Notify and completion methods then take the resulting
 * IPackGameIntent and IUserGame pair. Updating and persisting completion data are two separate
 * calls.
 */
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.Impl;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.UseCases.UserAnalytics.API;
using LorvoVan.CrosswordBase.Controller.Managers.API;
using Brametor.Common.PushNotifications.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGameManager
    {
        /// <summary>
        /// These settings toggles have settable fields of the same names on ILocalUser, except that
        /// the timer there is named TimerEnabled.
        /// </summary>
        bool GameTimerEnabled { get; set; }
        bool CellAnimationsEnabled { get; set; }
        bool SkipFilledCells { get; set; }
        bool LockCorrectWords { get; set; }
        bool ShowAnswerLength { get; set; }
        bool SoundsEnabled { get; set; }
        bool ShowErrors { get; set; }
        ShowPacksFilter ShowPacksFilter { get; set; }

        /// <summary>
        /// CurrentGame has no setter here, unlike CurrentPack, so callers cannot assign it through
        /// this interface.
        /// </summary>
        IPackGameIntent CurrentGame { get; }

        IPackMetadata CurrentPack { get; set; }
        ICrosswordPuzzleMetadata NextPuzzle { get; }
        /// <summary>
        /// This is a puzzle id string; ILocalUser has a settable field of the same name.
        /// </summary>
        string LastPlayedPuzzleId { get; }

        /// <summary>
        /// The IAcrossPuzzle returned here is what LoadUserGame takes, so these two calls run in
        /// this order.
        /// </summary>
        IAcrossPuzzle LoadAcrossPuzzle(ICrosswordPuzzleMetadata puzzleMetadata);
        IUserGame LoadUserGame(IAcrossPuzzle srcModelPuzzle);

        /// <summary>
        /// Each lifecycle notification takes both the game intent and the user game, so callers
        /// must hold both before notifying.
        /// </summary>
        void NotifyGameStarted(IPackGameIntent game, IUserGame userGame);
        void NotifyGamePaused(IPackGameIntent game, IUserGame userGame);
        void NotifyGameClosed(IPackGameIntent game, IUserGame userGame);
        void NotifyGameProgressChanged(IPackGameIntent game, IUserGame userGame);
        void UpdateGameCompletedData(IPackGameIntent game, IUserGame userGame);
        void PersistGameCompletedData(IPackGameIntent game, IUserGame userGame);
        /// <summary>
        /// Play and view are separate notifications, and each takes only puzzle metadata, not a
        /// loaded puzzle.
        /// </summary>
        void NotifyWillPlayPuzzle(ICrosswordPuzzleMetadata puzzleToPlay);
        void NotifyWillViewPuzzle(ICrosswordPuzzleMetadata puzzleToView);
        void ActivateEasterEgg();
        void HandlePackPurchased(IPackMetadata packMetadata);

        /// <summary>
        /// Use cases and managers are exposed read-only, so callers reach them through this facade.
        /// </summary>
        IRefreshPacksUseCase RefreshPacksUseCase { get; }
        IGetUserPacksUseCase GetUserPacksUseCase { get; }
        IGetIndexPacksUseCase GetIndexPacksUseCase { get;  }
        ManageGameplayAppearanceUseCase GameplayAppearanceUseCase { get; }
        IUserAnalyticsUseCase UserAnalyticsUseCase { get; }
        IUserScoreManager UserScoreManager { get; }
        ILocalUserManager LocalUserManager { get; }
        IRemoteNotificationManager RemoteNotificationManager { get; }
        IPackIndexManager PackIndexManager { get; }
        IUserProductsManager UserProductsManager { get; }
        /// <summary>
        /// IGameOptions repeats three of the toggle names above as read-only values with a Changed
        /// event.
        /// </summary>
        IGameOptions GameOptions { get; }
    }
}
