/*
 * Shows a vignette transition followed by an interstitial ad while a crossword is being played.
 * RegisterForEvents hooks the entry-completed and vignette-animation events and starts loading the
 * interstitial unless ads were removed. When an entry is completed (but not the last one) and both
 * the display strategy and the ad framework allow it, the vignette is shown. When its animation
 * ends, the interstitial is shown, the strategy is notified and the vignette is hidden.
 * RCVignetteDisplayStrategy takes its timing from remote settings and also requires a minimum
 * number of completed games.
 */
using System;
using Brametor.Common.Utils;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.UseCases.Base.API;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial.Strategies;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Strategies;
using Brametor.Common.UseCases.Vignette.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.Scenes;

namespace LorvoVan.CrosswordBase.UI.UseCases.Vignette.Impl {

    public class VignetteInterstitialUseCase : IVignetteInterstitialUseCase {

        private readonly IFullscreenAdDisplayStrategy vignetteDisplayStrategy;
        private readonly IAdsManager adsManager;
        private readonly ICrosswordGameplayEvents gameplayEvents;
        private readonly IVignetteInterstitialUseCaseOutputPort outputPort;
        private readonly IAudioStatusProvider audioStatusProvider;

        public VignetteInterstitialUseCase(IAppSettingsListener appSettings, IAppSession appSession, IAdsManager adsManager, ICrosswordGameplayEvents gameplayEvents, ICrosswordGameStatistics statistics, IAudioStatusProvider audioStatusProvider, IVignetteInterstitialUseCaseOutputPort outputPort) {

            // The strategy is built here from settings, session and statistics, so its
            // configuration is read when this use case is created.
            this.vignetteDisplayStrategy = new RCVignetteDisplayStrategy(appSettings, appSession, statistics);
            this.adsManager = adsManager;
            this.gameplayEvents = gameplayEvents;
            this.audioStatusProvider = audioStatusProvider;
            this.outputPort = outputPort;
        }

        public void RegisterForEvents() {
            outputPort.VignetteAnimationCompleted += HandleVignetteAnimationCompleted;
            gameplayEvents.EntryCompleted += HandleGameplayEventEntryCompleted;

            // Loading is skipped when ads are removed; AdFrameworkCanDisplayVignetteAd then also
            // stays false, so no vignette is shown.
            if (!adsManager.State.IsAdsRemoved)
                vignetteAdsManager.StartLoading();
        }

        public void UnregisterForEvents() {
            outputPort.VignetteAnimationCompleted -= HandleVignetteAnimationCompleted;
            gameplayEvents.EntryCompleted -= HandleGameplayEventEntryCompleted;
        }

        /// <summary>
        /// The strategy is notified right after Show is requested, so its interval checks count
        /// from this display.
        /// </summary>
        private void HandleVignetteAnimationCompleted(object sender, EventArgs e) {

            vignetteAdsManager.Show(MakeFullscreenAdShowOptions(), null);
            vignetteDisplayStrategy.NotifyAdDisplayed();

            outputPort.HideVignette();
        }

        private void HandleGameplayEventEntryCompleted(object sender, EntryCompletedEventArgs e) {

            // The entry that completes the whole puzzle never triggers a vignette, even when all
            // other conditions hold.
            if (CanDisplayVignetteAd() && !e.AllEntriesCompleted)
                outputPort.ShowVignette();
        }

        private bool CanDisplayVignetteAd() {

            bool strategyCanDisplayAds = vignetteDisplayStrategy.CanDisplayAd();
            bool adFrameworkCanDisplayAds = AdFrameworkCanDisplayVignetteAd();

            return adFrameworkCanDisplayAds && strategyCanDisplayAds;
        }
        
        private bool AdFrameworkCanDisplayVignetteAd() {
            // All three must hold: ads not removed, no other fullscreen ad visible, and the
            // interstitial loaded.
            return !adsManager.State.IsAdsRemoved && !adsManager.FullscreenAdVisibility.IsVisible && vignetteAdsManager.IsLoaded;
        }

        private FullscreenAdShowOptions MakeFullscreenAdShowOptions() {
            // Sound follows the app's current audio setting at the moment the ad is shown.
            return new FullscreenAdShowOptions(screenName: "Vignette", soundEnabled: audioStatusProvider.AudioEnabled);
        }

        private IInterstitialAdsManager vignetteAdsManager {
            get { return adsManager.Interstitial;  }
        }
    }

    /// <summary>
    /// Feeds the base VignetteDisplayStrategy its enabled flag and intervals from
    /// "show_vignette_ads" settings. It adds a gate on completed games on top of the base checks.
    /// </summary>
    public class RCVignetteDisplayStrategy : VignetteDisplayStrategy {

        private readonly ICrosswordGameStatistics statistics;
        private readonly VignetteInterstitialUseCaseSetup useCaseSetup;

        public RCVignetteDisplayStrategy(IAppSettingsListener appSettings, IAppSession appSession, ICrosswordGameStatistics statistics) : base(appSession) {
            this.statistics = statistics;
            this.useCaseSetup = VignetteInterstitialUseCaseSetup.Make(appSettings);
        }

        //VignetteDisplayStrategy
        protected override bool Enabled {
            get { return useCaseSetup.Enabled; }
        }

        protected override int IntervalInMinutes {
            get { return useCaseSetup.IntervalInMinutes; }
        }

        protected override int SessionIntervalInMinutes {
            get { return useCaseSetup.SessionIntervalInMinutes; }
        }

        public override bool CanDisplayAd() {

            bool baseCheck = base.CanDisplayAd();
            if (baseCheck == false) {
                return false;
            }

            // Equivalent to CompletedGames >= CompletedGamesCount. With the default of 2, a player
            // with 1 completed game is refused and one with 2 is allowed.
            return ! (statistics.CompletedGames < useCaseSetup.CompletedGamesCount);
        }

        public class VignetteInterstitialUseCaseSetup {

            public bool Enabled { get; private set; }

            public int IntervalInMinutes { get; private set; }

            public int SessionIntervalInMinutes { get; private set; }

            public int CompletedGamesCount { get; private set; }

            /// <summary>
            /// Returns defaults (disabled, 20- and 10-minute intervals, 2 completed games) when the
            /// entry is absent or reading it throws. Otherwise each key that yields null falls back
            /// to its own default, one key at a time.
            /// </summary>
            public static VignetteInterstitialUseCaseSetup Make(IAppSettingsListener appSettings) {

                var defaultSetup = new VignetteInterstitialUseCaseSetup {
                    Enabled = false,
                    IntervalInMinutes = 20,
                    SessionIntervalInMinutes = 10,
                    CompletedGamesCount = 2,
                };

                try {

                    var settingsContents = appSettings.GetUseCase("show_vignette_ads");

                    if (settingsContents != null) {

                        return new VignetteInterstitialUseCaseSetup {
                            Enabled = (bool?)settingsContents["enabled"] ?? defaultSetup.Enabled,
                            IntervalInMinutes = (int?)settingsContents["interval"] ?? defaultSetup.IntervalInMinutes,
                            SessionIntervalInMinutes = (int?)settingsContents["session_interval"] ?? defaultSetup.SessionIntervalInMinutes,
                            CompletedGamesCount = (int?)settingsContents["completed_games"] ?? defaultSetup.CompletedGamesCount,
                        };
                    }
                }
                catch (Exception ex) {
                    // The exception is logged and the defaults are returned instead of
                    // propagating.
                    UnityEngine.Debug.LogException(ex);
                }

                return defaultSetup;
            }

            public override string ToString() {
                return string.Format("[VignetteInterstitialUseCaseSetup: Enabled={0}, IntervalInMinutes={1}, SessionIntervalInMinutes={2}, CompletedGamesCount={3}]", this.Enabled, this.IntervalInMinutes, this.SessionIntervalInMinutes, this.CompletedGamesCount);
            }
        }
    }
}
