/*
 * Drives a fullscreen ad through load and show commands on the shared queue and maps their events
 * onto AdState and the public events. StartLoading enqueues the first load; each load sets
 * Loading, then Hidden on success or FailedToLoad on failure, which arms a delayed retry. Show
 * hands a command to the client visibility approver, whose Changed event, handled only after
 * Setup, enqueues it; the display listener's Hidden event sets Hidden and enqueues a fresh load.
 * Setup must come before showing, and Release undoes its subscriptions and resets state to None.
 */
using System;
using System.Collections;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.API.Fullscreen.Managers;
using Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers;
using UnityEngine;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen
{
	public abstract class FullscreenAdsManagerBase : CommonAdsManagerBase, IFullscreenAdsManager, IManageableFullscreenAdsManager
	{
		/// <summary>
		/// Sits between Show and the queue: Show records the command here, and the Changed handler
		/// decides whether to enqueue it.
		/// </summary>
		private readonly ClientInterstitialAdVisibilityApprover clientInterstitialAdVisibilityApprover;

		/// <summary>
		/// Source of click, hide and audio callbacks for the displayed ad. It is read in both Setup
		/// and Release, so it must return the same object both times for the handler removal to
		/// match.
		/// </summary>
		protected abstract IFullscreenAdDisplayListener InterstitialAdDisplayListener { get; }

		/// <summary>
		/// Set on the first StartLoading call and never cleared, so later calls, including ones
		/// after Release, do nothing.
		/// </summary>
		private bool _startedLoading;

		protected FullscreenAdsManagerBase()
		{
			clientInterstitialAdVisibilityApprover = new ClientInterstitialAdVisibilityApprover();
		}

		#region Implementation of IManageableFullscreenAdsManager

		/// <summary>
		/// Handlers are attached before Start, so events the command raises during Start are not
		/// missed. WillShow goes out with the command's options before the show begins.
		/// </summary>
		protected virtual void ExecuteShowFullscreenAdCommand(IShowFullscreenAdCommand showFullscreenAdCommand)
		{
			Log("Execute: " + showFullscreenAdCommand);

			showFullscreenAdCommand.Shown += ShowFullscreenAdCommand_Shown;
			showFullscreenAdCommand.FailedToShow += ShowFullscreenAdCommand_FailedToShow;
			showFullscreenAdCommand.Finished += ShowFullscreenAdCommand_Finished;

			OnWillShow(new AdVisibilityEventArgs(showFullscreenAdCommand.Options));
			
			showFullscreenAdCommand.Start();
		}

		/// <summary>
		/// Mirrors the three subscriptions made in ExecuteShowFullscreenAdCommand. It is called
		/// from the Finished handler before the queue slot is freed.
		/// </summary>
		protected virtual void ReleaseShowFullscreenAdCommand(IShowFullscreenAdCommand showFullscreenAdCommand)
		{
			showFullscreenAdCommand.Shown -= ShowFullscreenAdCommand_Shown;
			showFullscreenAdCommand.FailedToShow -= ShowFullscreenAdCommand_FailedToShow;
			showFullscreenAdCommand.Finished -= ShowFullscreenAdCommand_Finished;
		}

		private void ShowFullscreenAdCommand_Shown(object sender, EventArgs e)
		{
			Log(string.Format("{0} Shown" , sender));

			// The sender is the show command this manager subscribed to, and its Options are
			// echoed in Shown.
			var showFullscreenAdCommand = sender as IShowFullscreenAdCommand;
			SetAdState(AdState.Shown);
			OnShown(new AdVisibilityEventArgs(showFullscreenAdCommand.Options));
		}

		private void ShowFullscreenAdCommand_FailedToShow(object sender, EventArgs e)
		{
			Log(string.Format("{0} FailedToShow", sender));
			
			// A failed show is recorded as FailedToLoad. This makes IsLoaded false and lets the
			// delayed retry issue a new load.
			SetAdState(AdState.FailedToLoad);
			
			OnFailedToShow(EventArgs.Empty);
			
			RetryLoadAfterDelayIfNeeded();
		}

		/// <summary>
		/// Handlers are detached first, then the queue slot is freed, which may start the next
		/// queued command immediately.
		/// </summary>
		private void ShowFullscreenAdCommand_Finished(object sender, EventArgs e)
		{
			Log(string.Format("{0} Finished" , sender));

			ReleaseShowFullscreenAdCommand(sender as IShowFullscreenAdCommand);
			ReleaseCurrentAdCommand();
		}

		private void HandleInterstitialAdDismissed()
		{
			// Enqueues a new load behind any pending commands, so the next ad is fetched after
			// each dismissal.
			Load();
		}

		#endregion

		#region Implementation of IManageableFullscreenAdsManager

		protected virtual void ExecuteLoadFullscreenAdCommand(ILoadFullscreenAdCommand loadFullscreenAdCommand)
		{
			Log("Execute: " + loadFullscreenAdCommand);
			
			loadFullscreenAdCommand.Loaded += LoadFullscreenAdCommand_Loaded;
			loadFullscreenAdCommand.FailedToLoad += LoadFullscreenAdCommand_FailedToLoad;
			loadFullscreenAdCommand.Finished += LoadFullscreenAdCommand_Finished;
			
			// State becomes Loading before Start, so IsLoaded is false while the request is in
			// flight.
			SetAdState(AdState.Loading);

			loadFullscreenAdCommand.Start();
		}

		protected virtual void ReleaseLoadFullscreenAdCommand(ILoadFullscreenAdCommand loadFullscreenAdCommand)
		{
			loadFullscreenAdCommand.Loaded -= LoadFullscreenAdCommand_Loaded;
			loadFullscreenAdCommand.FailedToLoad -= LoadFullscreenAdCommand_FailedToLoad;
			loadFullscreenAdCommand.Finished -= LoadFullscreenAdCommand_Finished;
		}

		private void LoadFullscreenAdCommand_Loaded(object sender, EventArgs e)
		{
			Log(string.Format("{0} Loaded" , sender));

			// Hidden here means loaded but not on screen, which IsLoaded counts as loaded.
			SetAdState(AdState.Hidden);
			OnLoaded(EventArgs.Empty);
		}

		private void LoadFullscreenAdCommand_FailedToLoad(object sender, EventArgs e)
		{
			Log(string.Format("{0} FailedToLoad", sender));
			
			SetAdState(AdState.FailedToLoad);
			
			OnFailedToLoad(EventArgs.Empty);
			
			RetryLoadAfterDelayIfNeeded();
		}

		private void LoadFullscreenAdCommand_Finished(object sender, EventArgs e)
		{
			Log(string.Format("{0} Finished" , sender));

			ReleaseLoadFullscreenAdCommand(sender as ILoadFullscreenAdCommand);
			ReleaseCurrentAdCommand();
		}
		
		private void RetryLoadAfterDelayIfNeeded()
		{
			// The enumerator is handed to Task with a fixed 35-second delay.
			new Task(RetryLoadAfterDelay(35f), true);
		}

		private IEnumerator RetryLoadAfterDelay(float delaySec)
		{
			yield return new WaitForSeconds(delaySec);
			// The retry is skipped if any command is waiting in the queue or the state has moved
			// on. Example: after a failure, a queued show or a Release that set None means no
			// extra Load once the 35 seconds pass.
			if (IsAdCommandQueueEmpty() && GetAdState() == AdState.FailedToLoad)
			{
				Log(string.Format("Retrying 'Load' operation after {0} seconds...", delaySec));
				Load();
			}
		}
		#endregion
		
		private void Destroy()
		{
			SetAdState(AdState.None);
		}
		
		#region Implementation of IManageableFullscreenAdsManager

		public void StartLoading()
		{
			if (_startedLoading)
			{
				return;
			}

			_startedLoading = true;

			Load();
		}

		#endregion

		#region Implementation of IFullscreenAdsManager

		public override bool IsLoaded
		{
			get
			{
				// Shown and Hidden are the two states reached after a successful load; every other
				// state reads as not loaded.
				AdState state = GetAdState();
				return state == AdState.Shown || state == AdState.Hidden;
			}
		}

		public override bool IsVisible
		{
			get
			{
				return GetAdState() == AdState.Shown;
			}
		}

		public void Setup()
		{
			// Until this runs, Changed from the approver has no handler, so Show requests are
			// recorded but never enqueued.
			RegisterForClientInterstitialAdVisibilityApproverEvents();
			
			RegisterForInterstitialAdDisplayListenerEvents();
		}

		public void Release()
		{
			// State is reset to None before the handlers are removed; commands already in the
			// queue stay there.
			Destroy();
			
			UnregisterForClientInterstitialAdVisibilityApproverEvents();
			
			UnregisterForInterstitialAdDisplayListenerEvents();
		}

		#endregion

		#region Implementation of IAdAudioEventsProvider

		public event EventHandler AudioStarting;
		public event EventHandler AudioFinished;

		protected void OnAudioStarting(EventArgs e)
		{
			EventHandler handler = AudioStarting;
			if (handler != null) handler(this, e);
		}

		protected void OnAudioFinished(EventArgs e)
		{
			EventHandler handler = AudioFinished;
			if (handler != null) handler(this, e);
		}

		#endregion
		
		#region Template types

		protected void Show(IShowFullscreenAdCommand showFullscreenAdCommand)
		{
			// Only a loaded ad is passed on; otherwise the request is logged and dropped. Passing
			// force true makes the approver raise Changed even when CanShowAds is already true, so
			// every accepted request reaches the Changed handler.
			if (IsLoaded)
			{
				clientInterstitialAdVisibilityApprover.ShowInterstitialAdRequested(showFullscreenAdCommand, true);
			}
			else
			{
				Log("'Show' attempt performed without an ad already loaded.");
			}
		}

		private void Load()
		{
			ILoadFullscreenAdCommand loadFullscreenAdCommand = MakeLoadFullscreenAdCommand();

			EnqueueCommand(loadFullscreenAdCommand);
		}

		protected abstract ILoadFullscreenAdCommand MakeLoadFullscreenAdCommand();
		#endregion
		
		#region Registration

		// LISTENER EVENTS
		private void RegisterForInterstitialAdDisplayListenerEvents()
		{
			InterstitialAdDisplayListener.Clicked += InterstitialAdDisplayListener_Clicked;
			InterstitialAdDisplayListener.Hidden += InterstitialAdDisplayListener_Hidden;
			InterstitialAdDisplayListener.AudioStarting += InterstitialAdDisplayListener_AudioStarting;
			InterstitialAdDisplayListener.AudioFinished += InterstitialAdDisplayListener_AudioFinished;
		}

		private void UnregisterForInterstitialAdDisplayListenerEvents()
		{
			InterstitialAdDisplayListener.Clicked -= InterstitialAdDisplayListener_Clicked;
			InterstitialAdDisplayListener.Hidden -= InterstitialAdDisplayListener_Hidden;
			InterstitialAdDisplayListener.AudioStarting -= InterstitialAdDisplayListener_AudioStarting;
			InterstitialAdDisplayListener.AudioFinished -= InterstitialAdDisplayListener_AudioFinished;
		}

		private void InterstitialAdDisplayListener_Clicked(object sender, EventArgs e)
		{
			OnAdClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Sets Hidden, notifies, then queues a reload. The state stays Hidden only until that load
		/// executes and switches it to Loading.
		/// </summary>
		private void InterstitialAdDisplayListener_Hidden(object sender, EventArgs e)
		{
			SetAdState(AdState.Hidden);

			OnHidden(EventArgs.Empty);
			
			HandleInterstitialAdDismissed();
		}
		
		private void InterstitialAdDisplayListener_AudioStarting(object sender, EventArgs e)
		{
			OnAudioStarting(EventArgs.Empty);
		}

		private void InterstitialAdDisplayListener_AudioFinished(object sender, EventArgs e)
		{
			OnAudioFinished(EventArgs.Empty);
		}

		// CLIENT INTERSTITIAL AD VISIBILITY APPROVER EVENTS
		private void RegisterForClientInterstitialAdVisibilityApproverEvents()
		{
			clientInterstitialAdVisibilityApprover.Changed += ClientInterstitialAdVisibilityApprover_Changed;
		}

		private void UnregisterForClientInterstitialAdVisibilityApproverEvents()
		{
			clientInterstitialAdVisibilityApprover.Changed -= ClientInterstitialAdVisibilityApprover_Changed;
		}

		private void ClientInterstitialAdVisibilityApprover_Changed(object sender, EventArgs e)
		{
			// Enqueues the approver's latest show command only when showing is allowed and nothing
			// is on screen. A request that arrives while the state is Shown is not enqueued, and
			// this handler does not retry it later.
			bool canShowAds = clientInterstitialAdVisibilityApprover.CanShowAds;
			bool isAdCurrentlyVisible = GetAdState() == AdState.Shown;

			if (canShowAds && !isAdCurrentlyVisible)
			{
				EnqueueCommand(clientInterstitialAdVisibilityApprover.LastShowFullscreenAdCommand);
			}
		}


		#endregion
	}
}
