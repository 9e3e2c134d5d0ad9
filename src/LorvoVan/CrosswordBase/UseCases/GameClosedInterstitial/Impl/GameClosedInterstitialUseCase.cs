/*
 * Shows an interstitial ad when a crossword game ends, either abandoned or completed, and
 * re-raises the ad's shown and hidden events tagged with the reason the game closed.
 * RegisterForEvents hooks the gameplay and interstitial events and starts preloading unless ads
 * are removed, and UnregisterForEvents removes the same hooks. A game-close handler records the
 * reason in gameCloseEvent and then starts a delayed coroutine. When the delay ends, the coroutine
 * checks both the frequency strategy and the ad framework before it shows the ad. The nested
 * strategy and setup classes carry settings read once, in the constructor, from the
 * "game_closed_interstitial" use-case table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Strategies;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial.Strategies;
using Brametor.Common.Analytics.API;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.API;
using Brametor.Common.Utils;
using Brametor.Common.WebBrowser.Impl;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.Scenes;
using LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.Impl {
	public class GameClosedInterstitialUseCase : IGameClosedInterstitialUseCase {

		/// <summary>
		/// Built once in the constructor and shared with the display strategy, so both read the
		/// same enabled flag and thresholds.
		/// </summary>
		private readonly GameClosedInterstitialUseCaseSetup useCaseSetup;

		private readonly IFullscreenAdDisplayStrategy interstitialDisplayStrategy;

		private readonly ICrosswordGameplayEvents gameEvents;

		private readonly IAdsManager adsManager;
		private readonly IAudioStatusProvider audioStatusProvider;
		private readonly IAskUserRatingOrFeedbackUseCase userRatingFeedbackUseCase;
		
		/// <summary>
		/// Reason for the most recent game close. It is null until the first close, and while null
		/// the ad shown and hidden events are not forwarded. Nothing resets it, so later ad events
		/// carry the last reason set.
		/// </summary>
		private GameCloseEvent? gameCloseEvent = null;

		public GameClosedInterstitialUseCase(IAppSettingsListener appSettings,
		                                     IAppSession appSession,
		                                     ICrosswordGameplayEvents gameEvents,
		                                     ICrosswordGameStatistics statistics,
		                                     IAdsManager adsManager,
		                                     IAudioStatusProvider audioStatusProvider,
		                                     IAskUserRatingOrFeedbackUseCase userRatingFeedbackUseCase)
		{
			// Must run before the strategy is created, because the strategy keeps a reference to
			// this setup.
			useCaseSetup = GameClosedInterstitialUseCaseSetup.Make(appSettings);
			interstitialDisplayStrategy = new RCInterstitialDisplayStrategy(appSession, statistics, useCaseSetup);

			this.gameEvents = gameEvents;
			this.adsManager = adsManager;
			this.audioStatusProvider = audioStatusProvider;
			this.userRatingFeedbackUseCase = userRatingFeedbackUseCase;
		}



		#region IGameClosedInterstitialUseCaseEvents

		public event EventHandler<GameCloseEventArgs> InterstitialPresented;
		public event EventHandler<GameCloseEventArgs> InterstitialDismissed;
		
		/// <summary>
		/// Copies the delegate into a local before the null check, so a handler removed between the
		/// check and the call cannot leave a null to invoke.
		/// </summary>
		protected virtual void OnInterstitialPresented(GameCloseEventArgs e) {
			EventHandler<GameCloseEventArgs> handler = InterstitialPresented;
			if (handler != null) {
				handler(this, e);
			}
		}

		protected virtual void OnInterstitialDismissed(GameCloseEventArgs e) {
			EventHandler<GameCloseEventArgs> handler = InterstitialDismissed;
			if (handler != null) {
				handler(this, e);
			}
		}

		#endregion
		#region - Finish


		/// <summary>
		/// Must be called before any ad can appear, because without it neither game-close handler
		/// runs and nothing is loaded. Calling it twice adds each handler twice.
		/// </summary>
		public void RegisterForEvents() {
			gameEvents.GameAbandoned += HandleGameAbandoned;

			gameEvents.CongratulationsHUDShown += HandleCongratulationsHUDShown;

			interstitialAdsManager.Shown += InterstitialAdShown;
			interstitialAdsManager.Hidden += InterstitialAdHidden;

			// Preloading is skipped once ads are removed. AdFrameworkCanDisplayInterstitialAd also
			// requires IsLoaded, so no load means no show.
			if (!adsManager.State.IsAdsRemoved) {
				interstitialAdsManager.StartLoading();
			}
		}


		/// <summary>
		/// Removes the four handlers added in RegisterForEvents.
		/// </summary>
		public void UnregisterForEvents() {
			gameEvents.GameAbandoned -= HandleGameAbandoned;

			gameEvents.CongratulationsHUDShown -= HandleCongratulationsHUDShown;

			interstitialAdsManager.Shown -= InterstitialAdShown;
			interstitialAdsManager.Hidden -= InterstitialAdHidden;
		}



		/// <summary>
		/// An abandoned game waits 0.4 s before the availability checks run.
		/// </summary>
		private void HandleGameAbandoned(object sender, EventArgs e) {
			gameCloseEvent = GameCloseEvent.GameAbandoned;
			TryShowInterstitialAd(0.4f);
		}

		/// <summary>
		/// A completed game waits 2 s after the congratulations HUD appears.
		/// </summary>
		private void HandleCongratulationsHUDShown(object sender, CongratulationsHUDEventArgs e) {
			gameCloseEvent = GameCloseEvent.GameCompleted;

			// Do not show interstitial if the rate app reminder is shown as well
			bool userRatingOrFeedbackWillBeExecuted = userRatingFeedbackUseCase.WillExecute;
			
			// The ad is skipped only when the rating/feedback use case will execute and the setup
			// also asks to skip. If WillExecute is true but SkipIfRateAppReminderShown is false,
			// the ad is still tried, and the same holds whenever WillExecute is false.
			if (!userRatingOrFeedbackWillBeExecuted || !useCaseSetup.SkipIfRateAppReminderShown) {
				TryShowInterstitialAd(2f);
			}
		}


		/// <summary>
		/// Forwards ad events only after a game close has set a reason, and tags them with that
		/// reason.
		/// </summary>
		private void InterstitialAdShown(object sender, EventArgs e) {
			if (gameCloseEvent != null ) {
				OnInterstitialPresented(new GameCloseEventArgs(gameCloseEvent.Value));
			}
		}

		private void InterstitialAdHidden(object sender, EventArgs e) {
			if (gameCloseEvent != null ) {
				OnInterstitialDismissed(new GameCloseEventArgs(gameCloseEvent.Value));
			}
		}



		/// <summary>
		/// Wraps the delay coroutine in a Task. The checks run after the wait rather than at the
		/// game event, so ad state that changes during the delay is taken into account.
		/// </summary>
		private void TryShowInterstitialAd(float delaySec = 0.0f) {
			new Task(TryShowInterstitialAdDelayed(delaySec));
		}
		
		private IEnumerator TryShowInterstitialAdDelayed(float delaySec) {
			yield return new WaitForSeconds(delaySec);
			
			if (CanDisplayInterstitialAd()) {
				interstitialAdsManager.Show(MakeFullscreenAdShowOptions());
				// Records the display with the strategy right after Show is requested, without
				// waiting for the Shown event.
				interstitialDisplayStrategy.NotifyAdDisplayed();
			}
		}


		/// <summary>
		/// Both checks are evaluated before they are combined, so the strategy query runs even when
		/// the framework refuses.
		/// </summary>
		private bool CanDisplayInterstitialAd() {
			// Check if frequency of displaying ads is ok
			bool canDisplayByDisplayStrategy = interstitialDisplayStrategy.CanDisplayAd();
			// Check if can display interstitial by ad framework
			bool canDisplayByAdFramework = AdFrameworkCanDisplayInterstitialAd();
			
			return canDisplayByAdFramework && canDisplayByDisplayStrategy;
		}


		/// <summary>
		/// Allows an interstitial only if ads are not removed, no fullscreen ad is currently
		/// visible and one is loaded.
		/// </summary>
		private bool AdFrameworkCanDisplayInterstitialAd() {
			return (!adsManager.State.IsAdsRemoved &&
			        !adsManager.FullscreenAdVisibility.IsVisible &&
					interstitialAdsManager.IsLoaded);
		}


		private FullscreenAdShowOptions MakeFullscreenAdShowOptions() {
			// gameCloseEvent has a value here, because both callers of TryShowInterstitialAd set
			// it first. The placement is the enum name of the reason, for example GameAbandoned.
			string placement = string.Format(gameCloseEvent.Value.ToString());
			return new FullscreenAdShowOptions(placement, audioStatusProvider.AudioEnabled);
		}


		#endregion

		#region Private accessors

		/// <summary>
		/// Read through adsManager on each access rather than cached.
		/// </summary>
		private IInterstitialAdsManager interstitialAdsManager {
			get { return adsManager.Interstitial; }
		}

		#endregion



		/// <summary>
		/// Strategy for displaying interstitials when a game is closed.
		/// </summary>
		public class RCInterstitialDisplayStrategy : InterstitialDisplayStrategy {
	        /// <summary>
	        /// Completed-game count that CanDisplayAd compares with the setup threshold.
	        /// </summary>
	        private readonly ICrosswordGameStatistics statistics;
	        private readonly GameClosedInterstitialUseCaseSetup useCaseSetup;

	        /// <summary>Initializes a new instance of the <see cref="RCInterstitialDisplayStrategy"/> class.</summary>
	        /// <param name="appSession">Current application session instance.</param>
	        /// <param name="statistics">Statistics manager for crossword games.</param>
	        /// <param name="useCaseSetup">Use case setup.</param>
	        public RCInterstitialDisplayStrategy(IAppSession appSession, ICrosswordGameStatistics statistics, GameClosedInterstitialUseCaseSetup useCaseSetup)
	            : base(appSession) {

				this.statistics = statistics;
	            this.useCaseSetup = useCaseSetup;
	        }



	        /// <summary>
	        /// Follows the remote enabled flag from the shared setup.
	        /// </summary>
	        protected override bool Enabled { 
				get { return useCaseSetup.Enabled; } 
			}

	        /// <summary>
	        /// Both interval properties give the base strategy 0 minutes.
	        /// </summary>
	        protected override int IntervalInMinutes { 
				get { return 0; } 
			} // minutes

	        protected override int SessionIntervalInMinutes { 
				get { return 0; } 
			} // minutes


			/// <summary>
			/// Adds a completed-games gate on top of the base rules. With CompletedGamesCount at 3
			/// and 2 games completed it returns false. The default of 0 lets every count pass.
			/// </summary>
			public override bool CanDisplayAd() {
				return (base.CanDisplayAd() &&
				        statistics.CompletedGames >= useCaseSetup.CompletedGamesCount);
			}

		}


		/// <summary> Use case setup </summary>
		public class GameClosedInterstitialUseCaseSetup {
			public bool Enabled { get; private set; }
			public bool SkipIfRateAppReminderShown { get; private set; }
			public int CompletedGamesCount { get; private set; }


			/// <summary>
			/// Starts from the defaults: Enabled true, skip true, threshold 0. Each key missing
			/// from the table falls back to its default through ??. A value of another boxed type
			/// throws on the unboxing cast, and the catch then returns the whole default setup.
			/// </summary>
			public static GameClosedInterstitialUseCaseSetup Make(IAppSettingsListener appSettings) {
				GameClosedInterstitialUseCaseSetup defaultSetup = new GameClosedInterstitialUseCaseSetup {
					Enabled = true,
					SkipIfRateAppReminderShown = true,
					CompletedGamesCount = 0
				};

				try {
					Hashtable setupParams = appSettings.GetUseCase("game_closed_interstitial");
					// A null table, meaning no entry for this use case, also ends in the default
					// setup.
					if (setupParams != null) {
						return new GameClosedInterstitialUseCaseSetup {
							Enabled = (bool?) setupParams["enabled"] ?? defaultSetup.Enabled,
							SkipIfRateAppReminderShown = (bool?) setupParams["skip_if_rate_app_reminder_shown"] ?? defaultSetup.SkipIfRateAppReminderShown,
							CompletedGamesCount = (int?) setupParams["completed_games"] ?? defaultSetup.CompletedGamesCount
						};
					}
				} catch (Exception ex) {
					Debug.LogException(ex);
				}

				return defaultSetup;
			}


			public override string ToString() {
				return string.Format("[GameClosedInterstitialUseCaseSetup: Enabled={0}, SkipIfRateAppReminderShown={1}, CompletedGamesCount={2}]",
					Enabled, SkipIfRateAppReminderShown, CompletedGamesCount);
			}
		}


	}
}
