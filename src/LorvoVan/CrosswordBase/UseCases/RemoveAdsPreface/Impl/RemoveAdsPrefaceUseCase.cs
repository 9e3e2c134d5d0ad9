/*
 * Runs before a puzzle opens, deciding whether to offer ad removal and ending every path through
 * Finish. Start saves the caller's callback, then either finishes at once or shows the offer. A
 * skip may show an interstitial, which ends the run through that interstitial's close or failure
 * event. A buy ends once the purchase result message is dismissed. RegisterForEvents must run
 * before Start so that the interstitial's close events can reach this use case.
 */
using System;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Strategies;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial.Strategies;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Purchasing.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UseCases.RemoveAdsPreface.API;

namespace LorvoVan.CrosswordBase.UseCases.RemoveAdsPreface.Impl
{
    /// <summary>
    /// Before a puzzle opens: while ads are on and its strategy allows, offers to remove them.
    /// Buying goes through the products manager; skipping shows an interstitial when one is
    /// loaded. onFinished runs exactly once on every path, because the puzzle opens only then.
    /// </summary>
    public class RemoveAdsPrefaceUseCase : IRemoveAdsPrefaceUseCase
    {
        /// <summary>
        /// Passed as the source of both the interstitial showing and the purchase.
        /// </summary>
        private const string SourceId = "RemoveAdsPreface";

        private readonly IFullscreenAdDisplayStrategy displayStrategy;
        private readonly IAdsManager adsManager;
        private readonly IUserProductsManager userProductsManager;
        private readonly IAudioStatusProvider audioStatusProvider;
        private readonly IRemoveAdsPrefaceUseCaseOutputPort outputPort;
        /// <summary>
        /// Holds the pending callback for the current run; Finish takes it and clears it.
        /// </summary>
        private Action onFinished;
        /// <summary>
        /// Set only when this use case shows an interstitial, so interstitials shown elsewhere do
        /// not end the run.
        /// </summary>
        private bool waitingForInterstitial;

        public RemoveAdsPrefaceUseCase(IAppSettingsListener appSettings, IAppSession appSession, IAdsManager adsManager, IUserProductsManager userProductsManager, ICrosswordGameStatistics statistics, IAudioStatusProvider audioStatusProvider, IRemoveAdsPrefaceUseCaseOutputPort outputPort)
        {
            // The strategy is built here from the settings, session and statistics rather than
            // injected.
            this.displayStrategy = new RemoveAdsPrefaceDisplayStrategy(appSettings, appSession, statistics);
            this.adsManager = adsManager;
            this.userProductsManager = userProductsManager;
            this.audioStatusProvider = audioStatusProvider;
            this.outputPort = outputPort;
        }

        /// <summary>
        /// Hidden and FailedToShow share one handler, so the run ends whether the ad closes or
        /// never appears.
        /// </summary>
        public void RegisterForEvents()
        {
            interstitialAdsManager.Hidden += HandleInterstitialClosed;
            interstitialAdsManager.FailedToShow += HandleInterstitialClosed;

            // Starts loading an interstitial early, while ads are still on, so one may be ready by
            // the time the player skips.
            if (!adsManager.State.IsAdsRemoved)
                interstitialAdsManager.StartLoading();
        }

        public void UnregisterForEvents()
        {
            interstitialAdsManager.Hidden -= HandleInterstitialClosed;
            interstitialAdsManager.FailedToShow -= HandleInterstitialClosed;
        }

        /// <summary>
        /// The callback is stored first so that the early-exit path through Finish can call it.
        /// </summary>
        public void Start(Action onFinished)
        {
            this.onFinished = onFinished;
            IProduct removeAdsProduct = userProductsManager.RemoveAdsProduct;
            // Any one of these ends the run without showing the offer: ads already removed, no
            // remove-ads product, or a strategy that refuses.
            if (adsManager.State.IsAdsRemoved || removeAdsProduct == null || !displayStrategy.CanDisplayAd())
            {
                Finish();
                return;
            }
            // Records the showing with the strategy before the offer appears.
            displayStrategy.NotifyAdDisplayed();
            // The product is captured in a lambda so the buy handler gets the same product that
            // was offered.
            outputPort.ShowRemoveAdsPreface(removeAdsProduct, HandleRemoveAdsSkipped, () => HandleRemoveAdsClicked(removeAdsProduct));
        }

        private void HandleRemoveAdsSkipped()
        {
            // An interstitial is shown only if one is loaded and no other fullscreen ad is
            // visible; otherwise the puzzle opens at once.
            if (interstitialAdsManager.IsLoaded && !adsManager.FullscreenAdVisibility.IsVisible)
            {
                waitingForInterstitial = true;
                interstitialAdsManager.Show(new FullscreenAdShowOptions(SourceId, audioStatusProvider.AudioEnabled));
            }
            else
            {
                Finish();
            }
        }

        private void HandleRemoveAdsClicked(IProduct removeAdsProduct)
        {
            outputPort.ShowActivityIndicatorHUD();
            // On both success and failure the HUD is hidden and a message is shown, and Finish
            // runs from that message's callback, so the puzzle opens only after the message.
            userProductsManager.PurchaseProduct(removeAdsProduct, SourceId, () =>
            {
                outputPort.HideActivityIndicatorHUD();
                outputPort.ShowRemoveAdsPurchaseSuccessMesssage(Finish);
            }, () =>
            {
                outputPort.HideActivityIndicatorHUD();
                outputPort.ShowRemoveAdsPurchaseFailureMesssage(Finish);
            });
        }

        private void HandleInterstitialClosed(object sender, EventArgs e)
        {
            // The flag is cleared before Finish so a second event from the same ad does nothing.
            if (waitingForInterstitial)
            {
                waitingForInterstitial = false;
                Finish();
            }
        }

        private void Finish()
        {
            // Taking and clearing the callback before calling it means a later Finish, such as one
            // from a late event, cannot run the same callback again.
            var finished = onFinished;
            onFinished = null;
            finished.InvokeSafely();
        }

        /// <summary>
        /// Reads the interstitial manager from the ads manager on each use instead of storing it.
        /// </summary>
        private IInterstitialAdsManager interstitialAdsManager
        {
            get { return adsManager.Interstitial; }
        }

        /// <summary>
        /// Shares the interstitials' last-shown time; its switch and intervals come from the
        /// "remove_ads_preface" use case of the app settings, and it also waits for a number of
        /// completed games.
        /// </summary>
        private class RemoveAdsPrefaceDisplayStrategy : InterstitialDisplayStrategy
        {
            /// <summary>
            /// Settings for this strategy come from the app settings and the completion counts from
            /// the game statistics.
            /// </summary>
            private readonly IAppSettingsListener appSettings;
            private readonly ICrosswordGameStatistics statistics;

            public RemoveAdsPrefaceDisplayStrategy(IAppSettingsListener appSettings, IAppSession appSession, ICrosswordGameStatistics statistics) : base(appSession)
            {
                this.appSettings = appSettings;
                this.statistics = statistics;
            }

            protected override bool Enabled
            {
                // Turning off the "remove_ads_preface" use case in the app settings disables the
                // offer.
                get { return appSettings.IsUseCaseEnabled("remove_ads_preface"); }
            }

            protected override int IntervalInMinutes
            {
                // If the "interval" key is missing or not an int, 20 is used.
                get { return Setting("interval", 20); }
            }

            protected override int SessionIntervalInMinutes
            {
                // If the "session_interval" key is missing or not an int, 10 is used.
                get { return Setting("session_interval", 10); }
            }

            public override bool CanDisplayAd()
            {
                // Adds a minimum number of completed games to the base checks; with the default of
                // 2, a player with one completed game is never offered.
                return base.CanDisplayAd() && statistics.CompletedGames >= Setting("completed_games", 2);
            }

            private int Setting(string key, int defaultValue)
            {
                var useCase = appSettings.GetUseCase("remove_ads_preface");
                // A missing use case, a missing key, or a non-int value all give the default; for
                // example, a "completed_games" value stored as text falls back to 2.
                return useCase != null && useCase[key] is int ? (int)useCase[key] : defaultValue;
            }
        }
    }
}
