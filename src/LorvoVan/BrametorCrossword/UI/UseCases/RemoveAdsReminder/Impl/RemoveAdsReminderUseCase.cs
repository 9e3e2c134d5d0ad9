/*
 * Decides at Start whether to show a remove-ads reminder, based on how many games have started
 * since the last reminder. The started-games count at the last reminder is read from PlayerPrefs
 * in the constructor and written back through the LastStartedGamesCountReminderShown setter, so it
 * survives restarts. A reminder needs a remove-ads product to exist and ads not to be removed
 * already. Event registration and button clicks do nothing here.
 */
using Brametor.Common.Ads.API;
using Brametor.Common.Purchasing.API;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.UseCases.RemoveAdsReminder.API;

namespace LorvoVan.BrametorCrossword.UI.UseCases.RemoveAdsReminder.Impl
{
    public class RemoveAdsReminderUseCase : IRemoveAdsReminderUseCase
    {
        /// <summary>
        /// This is a cached copy of the persisted count, so always write it through the property to
        /// keep disk in step.
        /// </summary>
        private int _lastStartedGamesCountReminderShown = 0;

        private const string keyLastStartedGamesCountReminderShown = "mobi.lorvovan.crossword.en.RemoveAdsReminder.LastStartedGamesCountReminderShown";

        private readonly IAdsStateProvider adsStateProvider;
        private readonly IUserProductsManager userProductsManager;
        private readonly ICrosswordGameStatistics gameStatistics;
        private readonly IRemoveAdsReminderUseCaseOutputPort outputPort;

        public RemoveAdsReminderUseCase(
            IAdsStateProvider adsStateProvider,
            IUserProductsManager userProductsManager,
            ICrosswordGameStatistics gameStatistics,
            IRemoveAdsReminderUseCaseOutputPort outputPort
        )
        {
            this.adsStateProvider = adsStateProvider;
            this.userProductsManager = userProductsManager;
            this.gameStatistics = gameStatistics;
            this.outputPort = outputPort;

            this._lastStartedGamesCountReminderShown = ReadIntFromDisk(keyLastStartedGamesCountReminderShown);
        }
       
        public void RegisterForEvents()
        {
            
        }
        
        public void UnregisterForEvents()
        {
            
        }
        
        public void Start()
        {                                            
            var removeAdsProduct = userProductsManager.RemoveAdsProduct;
            var gamesStartedCount = gameStatistics.StartedGames;
                        
            // A null product leaves nothing to offer, so no reminder is shown even when the count
            // qualifies.
            var canShowDialog = (removeAdsProduct != null) && (!adsStateProvider.IsAdsRemoved);
            var shouldShowReminder = ShouldShowReminder(gamesStartedCount);
                                    
            if (canShowDialog && shouldShowReminder)
            {
                outputPort.ShowRemoveAdsReminder(removeAdsProduct);
                // Recording the current count restarts the interval, so the next reminder waits
                // for another 4 or 8 started games.
                LastStartedGamesCountReminderShown = gamesStartedCount;
            }
        }
        
        public void NotifyRemoveAdsButtonClicked()
        {
        }

        private bool ShouldShowReminder(int startedGamesCount)
        {
            // The gap is 4 games until a reminder has been recorded at a count of 4 or more, and 8
            // after that. Example: with last 0 and 4 started, 4 - 4 >= 0, so the reminder shows
            // and last becomes 4; the next one then needs 12 started, since 12 - 8 >= 4.
            var showGamesCountInterval =
                LastStartedGamesCountReminderShown < 4
                ? 4
                : 8;
            
            return ((startedGamesCount - showGamesCountInterval) >= LastStartedGamesCountReminderShown);
        }
        
        private int LastStartedGamesCountReminderShown
        {
            get
            {
                return _lastStartedGamesCountReminderShown;
            }
            set
            {
                _lastStartedGamesCountReminderShown = value;
                SaveIntToDisk(keyLastStartedGamesCountReminderShown, _lastStartedGamesCountReminderShown);
            }
        }
        
        private int ReadIntFromDisk(string key)
        {
            // PlayerPrefsHelper stores longs, so the value is narrowed to int here.
            return (int)PlayerPrefsHelper.GetLong(key);
        }

        private void SaveIntToDisk(string key, int value)
        {
            PlayerPrefsHelper.SetLong(key, value);
        }    
    }
}
