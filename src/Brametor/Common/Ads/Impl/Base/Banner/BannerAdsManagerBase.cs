/*
 * Banner manager that turns show, hide and destroy requests into commands run one at a time by the
 * base command queue. Client Show and Hide requests go to a client approver. Its Changed event
 * enqueues the client's last show or hide command. Changes from the fullscreen or HUD approvers
 * instead build fresh commands from the client's last show options. Each command's events are
 * attached when it runs and detached on Finished before the queue moves on, and those events drive
 * the AdState transitions. Setup must come before Release, because Release detaches from the
 * fullscreen approver that Setup stores.
 */
using System;
using UnityEngine;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Banner;
using Brametor.Common.Ads.API.Banner.Managers;
using Brametor.Common.Ads.API.Banner.Commands;
using Brametor.Common.Ads.API.Commands;
using Brametor.Common.Ads.API.Managers;

namespace Brametor.Common.Ads.Impl.Base.Banner {
	public abstract class BannerAdsManagerBase : CommonAdsManagerBase,
	                                             IManageableBannerAdsManager {
		/// <summary>
		/// Holds the rectangle from the last Shown event; it is kept after a hide but exposed only
		/// while the banner is visible.
		/// </summary>
		Rect? _currentBannerDimensions;
		
		readonly IAdVisibilityApprover hudAdVisibilityApprover;
		readonly Managers.VisibilityApprovers.ClientBannerAdVisibilityApprover clientBannerAdVisibilityApprover;
		/// <summary>
		/// Stays null until Setup, so CanShowAds and Release depend on Setup having run.
		/// </summary>
		IAdVisibilityApprover fullscreenAdVisibilityApprover;
		
		protected BannerAdsManagerBase(IAdVisibilityApprover hudAdVisibilityApprover) {
			this.hudAdVisibilityApprover = hudAdVisibilityApprover;
			clientBannerAdVisibilityApprover = new Managers.VisibilityApprovers.ClientBannerAdVisibilityApprover();
		}
		
		//
		// Banner Ad Display Listener
		//
		
		protected abstract IBannerAdDisplayListener BannerAdDisplayListener { get; }
		
		void RegisterForBannerAdDisplayListenerEvents() {
			// Banner clicks from the display listener are forwarded as this manager's AdClicked
			// event.
			BannerAdDisplayListener.BannerClicked += BannerAdDisplayListener_BannerClicked;
		}
		
		void UnregisterForBannerAdDisplayListenerEvents() {
			BannerAdDisplayListener.BannerClicked -= BannerAdDisplayListener_BannerClicked;
		}
		
		void BannerAdDisplayListener_BannerClicked(object sender, System.EventArgs e) {
			OnAdClicked(EventArgs.Empty);
		}
		
		//
		// Ad Commands
		//
		
		protected override void ExecuteAdCommand(IAdCommand adCommand) {
			// Dispatches on the command's interface type; any other command type throws
			// InvalidOperationException.
			var showCommand = adCommand as IShowBannerAdCommand;
			if(showCommand != null) {
				ExecuteShowBannerAdCommand(showCommand);
				return;
			}
			var hideCommand = adCommand as IHideBannerAdCommand;
			if(hideCommand != null) {
				ExecuteHideBannerAdCommand(hideCommand);
				return;
			}
			var destroyCommand = adCommand as IDestroyBannerAdCommand;
			if(destroyCommand != null) {
				ExecuteDestroyBannerAdCommand(destroyCommand);
				return;
			}

			throw new System.InvalidOperationException();
		}
		
		//
		// Show Banner Ad Command
		//

		abstract protected IShowBannerAdCommand MakeShowBannerAdCommand(BannerShowOptions options,
		                                                                System.Action<ShownBannerAdEventArgs> shown);

		void ExecuteShowBannerAdCommand(IShowBannerAdCommand showBannerAdCommand) {
			Log("ExecuteShowBannerAdCommand");
			
			showBannerAdCommand.Shown += ShowBannerAdCommand_Shown;
			showBannerAdCommand.FailedToShow += ShowBannerAdCommand_FailedToShow;
			showBannerAdCommand.Finished += ShowBannerAdCommand_Finished;

			// Anything other than Shown or Hidden counts as not loaded, so the state moves to
			// Loading and the command is told it must load first.
			bool hadNoLoadedBannerAd = !IsLoaded;
			if(hadNoLoadedBannerAd) {
				SetAdState(AdState.Loading, null);
			}
			
			// WillShow is raised before the command starts, so listeners act before any Shown or
			// FailedToShow event.
			OnWillShow(new AdVisibilityEventArgs(showBannerAdCommand.Options));
			
			showBannerAdCommand.Start(hadNoLoadedBannerAd);
		}

		void ReleaseShowBannerAdCommand(IShowBannerAdCommand showBannerAdCommand) {
			showBannerAdCommand.Shown -= ShowBannerAdCommand_Shown;
			showBannerAdCommand.FailedToShow -= ShowBannerAdCommand_FailedToShow;
			showBannerAdCommand.Finished -= ShowBannerAdCommand_Finished;
		}

		void ShowBannerAdCommand_Shown(object sender, ShownBannerAdEventArgs e) {
			Log("ShowBannerAdCommand_Shown");
			
			var showCommand = sender as IShowBannerAdCommand;
			
			// The dimensions are stored before the state becomes Shown, so handlers of the Shown
			// event can read CurrentBannerDimensions.
			CurrentBannerDimensions = e.BannerDimensions;
			
			SetAdState(AdState.Shown, null);
			OnLoaded(EventArgs.Empty);
			OnShown(new AdVisibilityEventArgs(showCommand.Options));
		}

		void ShowBannerAdCommand_FailedToShow(object sender, EventArgs e) {
			Log("ShowBannerAdCommand_FailedToShow");
			
			// Recording FailedToLoad lets the next Show call detect the failure and flag a retry.
			SetAdState(AdState.FailedToLoad, null);
			OnFailedToLoad(EventArgs.Empty);
			OnFailedToShow(EventArgs.Empty);
		}

		void ShowBannerAdCommand_Finished(object sender, EventArgs e) {
			Log("ShowBannerAdCommand_Finished");
			
			// The handlers are detached before the queue releases the command, so a finished
			// command never drives state again.
			ReleaseShowBannerAdCommand(sender as IShowBannerAdCommand);
			
			ReleaseCurrentAdCommand();
		}
		
		//
		// Hide Ad Command
		//

		abstract protected IHideBannerAdCommand MakeHideBannerAdCommand();
		
		void ExecuteHideBannerAdCommand(IHideBannerAdCommand hideBannerAdCommand) {
			Log("ExecuteHideBannerAdCommand");

			hideBannerAdCommand.Hidden += HideBannerAdCommand_Hidden;
			hideBannerAdCommand.Finished += HideBannerAdCommand_Finished;
				
			// The handlers are attached before this branch, so they are in place whether the
			// command is started or cancelled; a banner that is not visible is not hidden again.
			if(IsVisible) {
				hideBannerAdCommand.Start();
			}else {
				hideBannerAdCommand.Cancel();
			}
		}

		void ReleaseHideBannerAdCommand(IHideBannerAdCommand hideBannerAdCommand) {
			hideBannerAdCommand.Hidden -= HideBannerAdCommand_Hidden;
			hideBannerAdCommand.Finished -= HideBannerAdCommand_Finished;
		}

		void HideBannerAdCommand_Hidden(object sender, EventArgs e) {
			Log("HideBannerAdCommand_Hidden");
			
			SetAdState(AdState.Hidden, null);
			OnHidden(EventArgs.Empty);
		}

		void HideBannerAdCommand_Finished(object sender, EventArgs e) {
			Log("HideBannerAdCommand_Finished");
			
			ReleaseHideBannerAdCommand(sender as IHideBannerAdCommand);
			ReleaseCurrentAdCommand();
		}
		
		//
		// Destroy Ad Command
		//
		
		void Destroy() {
			var destroyBannerAdCommand = MakeDestroyBannerAdCommand();
			EnqueueCommand(destroyBannerAdCommand);
		}
		
		abstract protected IDestroyBannerAdCommand MakeDestroyBannerAdCommand();
		
		void ExecuteDestroyBannerAdCommand(IDestroyBannerAdCommand destroyBannerAdCommand) {
			Log("ExecuteDestroyBannerAdCommand");
			
			destroyBannerAdCommand.Finished += DestroyBannerAdCommand_Finished;
			destroyBannerAdCommand.Start();
		}
		
		void ReleaseDestroyBannerAdCommand(IDestroyBannerAdCommand destroyBannerAdCommand) {
			destroyBannerAdCommand.Finished -= DestroyBannerAdCommand_Finished;
		}
		
		void DestroyBannerAdCommand_Finished(object sender, EventArgs e) {
			Log("DestroyBannerAdCommand_Finished");
			
			// Resetting to None makes IsLoaded false, so the next show command passes through
			// Loading and asks for a fresh load.
			SetAdState(AdState.None, null);

			ReleaseDestroyBannerAdCommand(sender as IDestroyBannerAdCommand);
			ReleaseCurrentAdCommand();
		}
		
		//
		// IManageableBannerAdsManager
		//
		
		public void Show(BannerShowOptions options, Action<ShownBannerAdEventArgs> shown = null) {
			// True only when the last load failed, nothing is queued and all three approvers allow
			// ads; the flag goes to the client approver with the new command.
			var couldNotLoadAdButShouldRetry = GetAdState() == AdState.FailedToLoad && IsAdCommandQueueEmpty() && CanShowAds();
			var showBannerCommand = MakeShowBannerAdCommand(options, shown);
			clientBannerAdVisibilityApprover.ShowBannerAdRequested(showBannerCommand, couldNotLoadAdButShouldRetry);
		}
		
		public void Hide() {
			var hideCommand = MakeHideBannerAdCommand();
			clientBannerAdVisibilityApprover.HideBannerAdRequested(hideCommand);
		}

		protected override bool LogEnabled {
			get { return false; }
		}

		public override bool IsVisible { get { return GetAdState() == AdState.Shown; } }
		/// <summary>
		/// Loading, FailedToLoad and None all count as not loaded.
		/// </summary>
		public override bool IsLoaded { get { return GetAdState() == AdState.Shown || GetAdState() == AdState.Hidden; } }
		
		public Rect? CurrentBannerDimensions {
			// Returns null while the banner is loading, hidden or destroyed, even if earlier
			// dimensions are stored.
			get { return IsVisible ? _currentBannerDimensions : null; }
			set { _currentBannerDimensions = value; }
		}
		
		public void Setup(IAdVisibilityApprover approver) {
			if(approver == null) { throw new ArgumentNullException("approver"); }

			fullscreenAdVisibilityApprover = approver;
			
			RegisterForFullscreenAdVisibilityApproverEvents();
			RegisterForHudAdVisibilityApproverEvents();
			RegisterForClientBannerAdVisibilityApproverEvents();
			RegisterForBannerAdDisplayListenerEvents();
		}
		
		public void Release() {
			// Hide and Destroy are requested while the approver handlers are still attached, and
			// only then are the subscriptions dropped.
			Hide();
			Destroy();
			
			UnregisterForFullscreenAdVisibilityApproverEvents();
			UnregisterForHudAdVisibilityApproverEvents();
			UnregisterForClientBannerAdVisibilityApproverEvents();
			UnregisterForBannerAdDisplayListenerEvents();
		}

		void RegisterForFullscreenAdVisibilityApproverEvents() {
			fullscreenAdVisibilityApprover.Changed += FullscreenAdVisibilityApprover_Changed;
		}

		void UnregisterForFullscreenAdVisibilityApproverEvents() {
			fullscreenAdVisibilityApprover.Changed -= FullscreenAdVisibilityApprover_Changed;
		}
		
		void RegisterForHudAdVisibilityApproverEvents() {
			hudAdVisibilityApprover.Changed += HudAdVisibilityApprover_Changed;
		}
		
		void UnregisterForHudAdVisibilityApproverEvents() {
			hudAdVisibilityApprover.Changed -= HudAdVisibilityApprover_Changed;
		}
		
		void RegisterForClientBannerAdVisibilityApproverEvents() {
			clientBannerAdVisibilityApprover.Changed += ClientBannerAdVisibilityApprover_Changed;
		}
		
		void UnregisterForClientBannerAdVisibilityApproverEvents() {
			clientBannerAdVisibilityApprover.Changed -= ClientBannerAdVisibilityApprover_Changed;
		}
		
		void FullscreenAdVisibilityApprover_Changed(object sender, EventArgs e) {
			HandleSilentAdVisibilityApproverChanged();
		}

		void HudAdVisibilityApprover_Changed(object sender, EventArgs e) {
			HandleSilentAdVisibilityApproverChanged();
		}

		
		void ClientBannerAdVisibilityApprover_Changed(object sender, System.EventArgs e) {
			var shouldShowBanner = ShouldShowAds();
			if(shouldShowBanner != null) {
				if(shouldShowBanner.Value) {
					EnqueueCommand(clientBannerAdVisibilityApprover.LastShowBannerAdCommand);
				}else {
					EnqueueCommand(clientBannerAdVisibilityApprover.LastHideBannerAdCommand);
				}
			}
		}
		
		/// <summary>
		/// A fresh show command reuses the client's last options but gets no shown callback.
		/// Approval changes from the fullscreen or HUD approvers therefore never call the client's
		/// callback again.
		/// </summary>
		void HandleSilentAdVisibilityApproverChanged() {
			var shouldShowBanner = ShouldShowAds();
			if(shouldShowBanner != null) {
				if(shouldShowBanner.Value) {
					IShowBannerAdCommand lastShowBannerCommand = clientBannerAdVisibilityApprover.LastShowBannerAdCommand;
					var showBannerCommand = MakeShowBannerAdCommand(lastShowBannerCommand.Options, null);
					EnqueueCommand(showBannerCommand);
				}else {
					var hideBannerCommand = MakeHideBannerAdCommand();
					EnqueueCommand(hideBannerCommand);
				}
			}
		}

		/// <summary>
		/// All three approvers must allow ads; one refusal blocks the banner.
		/// </summary>
		bool CanShowAds() {
			return fullscreenAdVisibilityApprover.CanShowAds &&
				hudAdVisibilityApprover.CanShowAds &&
					clientBannerAdVisibilityApprover.CanShowAds;
		}

		/// <summary>
		/// Loading counts as visible, so a show already in progress is not queued twice. Examples:
		/// allowed with Hidden returns true (show); allowed with Loading returns null (nothing to
		/// do); refused with Shown returns false (hide).
		/// </summary>
		bool? ShouldShowAds() {
			var wantsBannerVisible = CanShowAds();
			var isBannerVisible = GetAdState() == AdState.Loading || GetAdState() == AdState.Shown;
			if(wantsBannerVisible != isBannerVisible) {
				return wantsBannerVisible;
			}
			return null;
		}
	}
	
}
