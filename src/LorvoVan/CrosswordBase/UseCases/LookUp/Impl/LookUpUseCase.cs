/*
 * Opens a clue look-up in a web browser using the user's preferred source, optionally preceded by
 * an interstitial ad. An ad runs only when the display strategy, the ad framework and in-app
 * browser support all allow it. In that case the look-up is held in onDismissInterstitial, and the
 * output port gets the preface together with the action that shows the ad. The held look-up then
 * runs 0.5 s after the ad hides or fails to load or show. Otherwise the look-up runs at once. Each
 * look-up increments a stored counter that gates both ad loading and ad display, and subclasses
 * supply the default setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Strategies;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.Utils;
using Brametor.Common.WebBrowser.Impl;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;
using UnityEngine;
using System.Linq;
using Brametor.Common.Analytics.API;
using Brametor.Common.Audio.API;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.Impl {
	public abstract class LookUpUseCase : ILookUpUseCase, ILookUpUseCaseEvents {

		/// <summary>
		/// Backing field. Initialisation sets it directly, while the public setter also saves the
		/// choice to the local user.
		/// </summary>
		private ILookUpSource _userPreferredLookUpSource;

		private readonly ILookUpUseCaseSetup useCaseSetup;

		private readonly IAdsManager adsManager;

		private readonly ILocalUserManager localUserManager;

		/// <summary>
		/// Stored through PlayerPrefsHelper as a long and narrowed to int on read. Because the
		/// property is static, every instance and LookUpInterstitialDisplayStrategy see the same
		/// value.
		/// </summary>
		private const string lookUpCountKey = "mobi.lorvovan.crosswordbase.LookUpUseCase.LookUpCount";
		public static int LookUpCount {
			get { return (int) PlayerPrefsHelper.GetLong(lookUpCountKey); }
			set { PlayerPrefsHelper.SetLong(lookUpCountKey, value); }
		}


		private readonly IFullscreenAdDisplayStrategy interstitialDisplayStrategy;

		private readonly IAnalytics analytics;
		private readonly IAudioStatusProvider audioStatusProvider;

		private readonly ILookUpUseCaseOutputPort outputPort;

		/// <summary>
		/// Look-up waiting for the interstitial to end. It is cleared after it runs, so a later
		/// hide or failure event does not repeat it.
		/// </summary>
		private Action onDismissInterstitial = null;


		protected abstract ILookUpUseCaseSetup MakeDefaultLookUpUseCaseSetup();
		
		protected LookUpUseCase(IAppSettingsListener appSettings,
		                        IAppSession appSession,
		                        IAdsManager adsManager,
		                        ILocalUserManager localUserManager,
		                        ICrosswordGameStatistics statistics,
		                        IAnalytics analytics,
		                        IAudioStatusProvider audioStatusProvider,
		                        ILookUpUseCaseOutputPort outputPort) {

			this.adsManager = adsManager;
			this.localUserManager = localUserManager;
			this.analytics = analytics;
			this.audioStatusProvider = audioStatusProvider;
			this.outputPort = outputPort;
			
			// MakeDefaultLookUpUseCaseSetup is an abstract call made from the base constructor, so
			// a subclass override runs before the subclass constructor body has set anything.
			useCaseSetup = LookUpUseCaseSetup.Make(appSettings, MakeDefaultLookUpUseCaseSetup());
			interstitialDisplayStrategy = new LookUpInterstitialDisplayStrategy(appSession, useCaseSetup, statistics);

			// Reads LookUpSources from useCaseSetup, so it must come after Make.
			InitializeUserLookUpSource();
		}


		public void RegisterForEvents() {
			interstitialAdsManager.Hidden += HandleInterstitialHidden;
			interstitialAdsManager.FailedToLoad += HandleInterstitialFailedToLoad;
			interstitialAdsManager.FailedToShow += HandleInterstitialFailedToShow;

			// Loading only starts once the look-up count has reached the threshold. For example,
			// with a threshold of 3, a user with 2 look-ups gets no preload when events are
			// registered.
			if (!adsManager.State.IsAdsRemoved && LookUpCount >= useCaseSetup.MinUseCountToShowAds) {
				interstitialAdsManager.StartLoading();
			}
		}
		
		public void UnregisterForEvents() {
			interstitialAdsManager.Hidden -= HandleInterstitialHidden;
			interstitialAdsManager.FailedToLoad -= HandleInterstitialFailedToLoad;
			interstitialAdsManager.FailedToShow -= HandleInterstitialFailedToShow;
		}



		#region Implementation of ILookUpUseCase

		public IList<ILookUpSource> LookUpSources
		{
			get { return useCaseSetup.LookUpSources; }
		}

		public ILookUpSource UserPreferredLookUpSource {
			get {
				return _userPreferredLookUpSource;
			}
			
			// Saves the new source's Id on the current local user straight away.
			set {
				_userPreferredLookUpSource = value;
				localUserManager.CurrentUser.LookUpSource = value.Id;
				localUserManager.Save();
			}
		}


		public void LookUp(ILookUpParams lookUpParams) {
			// When an ad is shown first, this runs later, and it reads UserPreferredLookUpSource
			// at that time rather than when LookUp was called.
			Action lookUpAction = () => {
				string url = UserPreferredLookUpSource.GetQueryURL(lookUpParams);
				WebBrowserHelper.OpenURL(url);

				OnLookedUp(EventArgs.Empty);
				LogLookUpUsed(UserPreferredLookUpSource.Id);
				
				// Counted after the URL is opened. The increment writes straight to storage
				// through the static property.
				LookUpCount++;
			};


			if (CanDisplayInterstitialAd()) {
				// Stored before the preface is shown, so the look-up runs when the ad hides or
				// fails.
				onDismissInterstitial = lookUpAction;
				
				// Showing the preface does nothing; the ad is shown as the preface hides.
				Action prefaceShownAction = () => {
					// Do nothing
				};

				Action showAdAction = () => {
					interstitialAdsManager.Show(MakeFullscreenAdShowOptions());
					interstitialDisplayStrategy.NotifyAdDisplayed();
				};
				
				outputPort.ShowLookUpAdPreface(lookUpParams, prefaceShownAction, showAdAction);

			} else {
				lookUpAction.InvokeSafely();
			}
		}


        public event EventHandler LookedUp;

        protected void OnLookedUp(EventArgs e)
        {
            EventHandler handler = LookedUp;
            if (handler != null)
            {
                handler(this, e);
            }
        }

		#endregion

		private void InitializeUserLookUpSource() {
			string userLookUpSourceId = localUserManager.CurrentUser.LookUpSource;
			// Matches the stored id against each source Id. An unknown or missing id gives null.
			_userPreferredLookUpSource = LookUpSources.FirstOrDefault(s => string.Equals(s.Id, userLookUpSourceId));

			if (_userPreferredLookUpSource == null) {
				// First throws if the setup has no sources, so every setup must provide at least
				// one. Assigning through the property saves this fallback as the user's choice.
				_userPreferredLookUpSource = LookUpSources.First();
				UserPreferredLookUpSource = _userPreferredLookUpSource;
			}
		}


		private bool CanDisplayInterstitialAd() {
			bool displayStrategyAllows = interstitialDisplayStrategy.CanDisplayAd();
			bool adFrameworkAllows = AdFrameworkCanDisplayInterstitialAd();
			// The ad is also skipped when the in-app web browser is not supported.
			bool osSupportsInAppWebBrowse = WebBrowserHelper.InAppWebBrowserSupported();

			return (adFrameworkAllows && displayStrategyAllows && osSupportsInAppWebBrowse);
		}


		private bool AdFrameworkCanDisplayInterstitialAd() {
			return (!adsManager.State.IsAdsRemoved &&
			        !adsManager.FullscreenAdVisibility.IsVisible &&
			        interstitialAdsManager.IsLoaded);
		}


		private FullscreenAdShowOptions MakeFullscreenAdShowOptions() {
			// Every look-up interstitial uses this same placement name.
			string placement = string.Format("LookUpPreface");
			return new FullscreenAdShowOptions(placement, audioStatusProvider.AudioEnabled);
		}

		

		/// <summary>
		/// All three ad outcomes end the same way, so an ad that fails to load or show does not
		/// block the look-up.
		/// </summary>
		private void HandleInterstitialHidden(object sender, EventArgs e) {
			new Task(PerformInterstitialDismissAction(0.5f));
		}

		private void HandleInterstitialFailedToLoad(object sender, EventArgs e) {
			new Task(PerformInterstitialDismissAction(0.5f));
		}

		private void HandleInterstitialFailedToShow(object sender, EventArgs e) {
			new Task(PerformInterstitialDismissAction(0.5f));
		}
		
		/// <summary>
		/// Waits the given delay, runs the pending look-up, then clears it.
		/// </summary>
		private IEnumerator PerformInterstitialDismissAction(float delaySec) {
			yield return new WaitForSeconds(delaySec);
			onDismissInterstitial.InvokeSafely();
			onDismissInterstitial = null;
		}



		private void LogLookUpUsed(string lookUpSourceId) {
			Dictionary<string, object> eventParams = new Dictionary<string, object> {
				{ "SourceId", lookUpSourceId }
			};
			analytics.LogEvent("ItemUsed.LookUp", eventParams);
		}
		

		#region Private accessors

		private IInterstitialAdsManager interstitialAdsManager {
			get { return adsManager.Interstitial; }
		}

		#endregion

	}
}
