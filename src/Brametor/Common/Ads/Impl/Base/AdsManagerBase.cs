/*
 * Coordinates the banner, interstitial, video and rewarded managers behind one facade and reacts
 * to fullscreen ads. The constructor puts Null managers in place when ads are removed or a video
 * or rewarded manager is missing. It then merges the three fullscreen managers into shared
 * visibility, click and audio providers and subscribes to them. Start starts the subclass's ad
 * framework and sets the managers up, and Stop, driven by the AdsRemoved event, acts only after
 * that. While a fullscreen ad is visible, game time is frozen, and background music is turned off
 * while ad audio plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using UnityEngine;

namespace Brametor.Common.Ads.Impl.Base {

	public abstract class AdsManagerBase : API.Managers.IManageableAdsManager {
		
		readonly IBackgroundMusicManager backgroundMusicManager;
		readonly API.Banner.Managers.IManageableBannerAdsManager bannerAdsManager;
		readonly API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager interstitialAdsManager;
		readonly API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager videoAdsManager;
		readonly API.Fullscreen.Rewarded.Managers.IManageableRewardedInterstitialAdsManager rewardedAdsManager;
		readonly API.Fullscreen.Managers.IAdAudioEventsProvider adAudioEventsProvider;
		readonly IList<Native.INativeAdNetworkManager> nativeAdNetworks;

		float defaultTimeScale;
		float defaultFixedDeltaTime;
		/// <summary>
		/// Set only when Start actually ran Setup on the managers; Stop checks it so Release is
		/// never called on managers that were not set up.
		/// </summary>
		bool managersSetUp;

		public IAdsStateProvider State { get; private set; }
		public API.Banner.IBannerAdsManager Banner { get { return bannerAdsManager; } }
		public API.Fullscreen.Interstitial.IInterstitialAdsManager Interstitial { get { return interstitialAdsManager; } }
		public API.Fullscreen.Interstitial.IInterstitialAdsManager Video { get { return videoAdsManager; } }
		public API.Fullscreen.Rewarded.IRewardedInterstitialAdsManager Rewarded { get { return rewardedAdsManager; } }
		public IAdVisibilityProvider FullscreenAdVisibility { get; private set; }
		public IAdClickProvider FullscreenAdClicks { get; private set; }

		protected AdsManagerBase(IAdsStateProvider adsStateProvider,
		                         IBackgroundMusicManager backgroundMusicManager,
		                         API.Banner.Managers.IManageableBannerAdsManager bannerAdsManager,
		                         API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager interstitialAdsManager,
		                         API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager videoAdsManager,
		                         API.Fullscreen.Rewarded.Managers.IManageableRewardedInterstitialAdsManager rewardedAdsManager,
		                         IList<Native.INativeAdNetworkManager> nativeAdNetworks) {

			// Video and rewarded managers are not checked here because a null for either is
			// replaced by a Null manager below.
			if(adsStateProvider == null) { throw new ArgumentNullException("adsStateProvider"); }
			if(backgroundMusicManager == null) { throw new ArgumentNullException("backgroundMusicManager"); }
			if(bannerAdsManager == null) { throw new ArgumentNullException("bannerAdsManager"); }
			if(interstitialAdsManager == null) { throw new ArgumentNullException("interstitialAdsManager"); }
			if(nativeAdNetworks == null) { throw new ArgumentNullException("nativeAdNetworks"); }

			State = adsStateProvider;
			
			this.backgroundMusicManager = backgroundMusicManager;
			
			// The removal flag is read once, at construction; removal later on goes through
			// HandleAdsRemoved instead of swapping managers.
			bool adsEnabled = !adsStateProvider.IsAdsRemoved;
			this.bannerAdsManager = adsEnabled ? bannerAdsManager : MakeNullBannerAdsManager();
			this.interstitialAdsManager = adsEnabled ? interstitialAdsManager : MakeNullInterstitialAdsManager();
			this.videoAdsManager = adsEnabled && videoAdsManager != null ? videoAdsManager : MakeNullVideoAdsManager();
			// The rewarded manager ignores the removal flag: a non-null one is kept even when ads
			// are removed, and only a null argument is replaced.
			this.rewardedAdsManager = rewardedAdsManager ?? MakeNullRewardedAdsManager();

			this.nativeAdNetworks = nativeAdNetworks;

			// Only the three fullscreen managers are merged, so banner visibility never counts
			// toward FullscreenAdVisibility or the time freeze.
			var visibilityProviders = new List<IAdVisibilityProvider>{this.interstitialAdsManager,
			                                                          this.videoAdsManager,
			                                                          this.rewardedAdsManager};
			FullscreenAdVisibility = new Fullscreen.FullscreenAdVisibilityProvider(visibilityProviders);
			
			var clickProviders = new List<IAdClickProvider>{this.interstitialAdsManager,
				                                        this.videoAdsManager,
				                                        this.rewardedAdsManager};
			FullscreenAdClicks = new Fullscreen.FullscreenAdClickProvider(clickProviders);

			var audioEventsProviders = new List<API.Fullscreen.Managers.IAdAudioEventsProvider>{
				this.interstitialAdsManager,
				this.videoAdsManager,
				this.rewardedAdsManager
			};
			adAudioEventsProvider = new Fullscreen.FullscreenAdAudioEventsProvider(audioEventsProviders);
			
			RegisterForAdsStateEvents();
			// Runs last so the time-scale defaults are captured from Unity's Time after all
			// managers are chosen; these captured values are what UpdateTimeScale restores later.
			InitializeFullscreenBehaviour();
		}
		
		public void Start() {
			// If every manager is a Null type, the framework is never started and managersSetUp
			// stays false, so a later Stop does nothing.
			if(!AreAllAdsManagerNull()) {
				StartAdFramework();
				
				// The banner manager receives an approver built on FullscreenAdVisibility, which
				// lets banner display respond to fullscreen ads.
				bannerAdsManager.Setup(new Managers.VisibilityApprovers.FullscreenAdVisibilityApprover(FullscreenAdVisibility));
				interstitialAdsManager.Setup();
				videoAdsManager.Setup();
				rewardedAdsManager.Setup();
				managersSetUp = true;
			}
		}

		void RegisterForAdsStateEvents() {
			State.AdsRemoved += HandleAdsRemoved;
		}

		void HandleAdsRemoved(object sender, System.EventArgs e) {
			Stop();
		}

		void Stop() {
			// Removing ads before Start, or when Start skipped setup, releases nothing.
			if(!managersSetUp) { return; }
			bannerAdsManager.Release();
			interstitialAdsManager.Release();
			videoAdsManager.Release();

			if(IsRewardedAdsManagerNull()) {
				rewardedAdsManager.Release();
				StopAdFramework();
			}
		}

		protected abstract void StartAdFramework();
		protected abstract void StopAdFramework();

		/// <summary>
		/// Applies the flag to each native ad network in the list given to the constructor; an
		/// empty list makes this a no-op.
		/// </summary>
		public void SetSoundEnabled(bool enabled) {
			foreach(var nativeAdNetwork in nativeAdNetworks) {
				nativeAdNetwork.SetSoundEnabled(enabled);
			}
		}

		public abstract bool OnBackPressed();
		
		void InitializeFullscreenBehaviour()
		{
			FullscreenAdVisibility.Shown += FullscreenAdShown;
			FullscreenAdVisibility.Hidden += FullscreenAdHidden;
			
			InitializeTimeScale();
			
			adAudioEventsProvider.AudioStarting += FullscreenAdAudioStarting;
			adAudioEventsProvider.AudioFinished += FullscreenAdAudioFinished;
			
			FullscreenAdVisibility.WillShow += FullscreenAdWillShow;
		}

		void InitializeTimeScale() {
			defaultTimeScale = Time.timeScale;
			defaultFixedDeltaTime = Time.fixedDeltaTime;
		}
		
		/// <summary>
		/// Runs before the ad appears, so native networks get the requested sound setting from the
		/// ad's own show options.
		/// </summary>
		void FullscreenAdWillShow(object sender, AdVisibilityEventArgs e) {
			SetSoundEnabled(e.Options.SoundsEnabled);
		}

		void FullscreenAdShown(object sender, AdVisibilityEventArgs e) {
			UpdateTimeScale();
		}

		void FullscreenAdHidden(object sender, EventArgs e) {
			UpdateTimeScale();
		}
		
		/// <summary>
		/// Reads the aggregate visibility instead of assuming shown or hidden, so both events share
		/// one rule. Example: with defaults 1 and 0.02, a visible ad sets both to 0, and hiding
		/// restores 1 and 0.02. Any time-scale change the game makes after construction is
		/// overwritten on hide.
		/// </summary>
		void UpdateTimeScale() {
			if(FullscreenAdVisibility.IsVisible) {
				Time.timeScale = 0f;
				Time.fixedDeltaTime = 0f;
			}else {
				Time.timeScale = defaultTimeScale;
				Time.fixedDeltaTime = defaultFixedDeltaTime;
			}
		}
		
		/// <summary>
		/// Background music is disallowed while ad audio plays and allowed again when it finishes.
		/// </summary>
		void FullscreenAdAudioStarting(object sender, EventArgs e) {
			backgroundMusicManager.SetBackgroundMusicAllowed(false);
		}
		
		void FullscreenAdAudioFinished(object sender, EventArgs e) {
			backgroundMusicManager.SetBackgroundMusicAllowed(true);
		}
		
		API.Banner.Managers.IManageableBannerAdsManager MakeNullBannerAdsManager() {
			return new Null.NullBannerAdsManager();
		}

		API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager MakeNullInterstitialAdsManager() {
			return new Null.NullInterstitialAdsManager();
		}

		API.Fullscreen.Interstitial.Managers.IManageableInterstitialAdsManager MakeNullVideoAdsManager() {
			return new Null.NullVideoAdsManager();
		}

		API.Fullscreen.Rewarded.Managers.IManageableRewardedInterstitialAdsManager MakeNullRewardedAdsManager() {
			return new Null.NullRewardedAdsManager();
		}
		
		/// <summary>
		/// Checks concrete Null types, so a real manager in any of the four slots makes this false.
		/// </summary>
		bool AreAllAdsManagerNull() {
			return (bannerAdsManager is Null.NullBannerAdsManager)
				&& (interstitialAdsManager is Null.NullInterstitialAdsManager)
					&& (videoAdsManager is Null.NullVideoAdsManager)
						&& IsRewardedAdsManagerNull();
		}
		
		bool IsRewardedAdsManagerNull() {
			return rewardedAdsManager is Null.NullRewardedAdsManager;
		}
	}

}
