/*
 * Base for ad managers that runs ad commands one at a time from a first-in, first-out queue and
 * tracks a single AdState. Subclasses raise the visibility, lifecycle and click events through the
 * protected On... helpers. EnqueueCommand and ReleaseCurrentAdCommand both lead into
 * ExecuteEnqueuedAdCommand, which starts the next queued command only while no command is current.
 * Subclasses decide in ExecuteAdCommand how each command runs, and they must call
 * ReleaseCurrentAdCommand when it ends, or every later command keeps waiting.
 */
using System;
using System.Collections.Generic;

using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Commands;

using UnityEngine;

namespace Brametor.Common.Ads.Impl.Base
{
	public abstract class CommonAdsManagerBase : IAdLifecycleProvider, IAdClickProvider, IAdVisibilityProvider
	{
		/// <summary>
		/// The command being run. While this is non-null the queue counts as busy, and newly
		/// enqueued commands wait.
		/// </summary>
		private IAdCommand currentAdCommand;
		private readonly Queue<IAdCommand> adCommandQueue;
		private AdState _currentAdState;
		
		public abstract bool IsVisible { get; }
		
		public abstract bool IsLoaded { get; }

		protected CommonAdsManagerBase()
		{
			adCommandQueue = new Queue<IAdCommand>();
			
			SetAdState(AdState.None);
		}

		protected void EnqueueCommand(IAdCommand adCommand)
		{
			adCommandQueue.Enqueue(adCommand);
			
			ExecuteEnqueuedAdCommand();
		}

		/// <summary>
		/// Clearing the busy slot is what lets a waiting command start; the next one, if any, is
		/// run before this returns.
		/// </summary>
		protected void ReleaseCurrentAdCommand()
		{
			currentAdCommand = null;
			
			ExecuteEnqueuedAdCommand();
		}

		protected bool IsAdCommandQueueEmpty()
		{
			return adCommandQueue.Count == 0;
		}

		/// <summary>
		/// Example: with A current and B, C queued, enqueuing D only adds it; releasing A dequeues
		/// and runs B, leaving C and D waiting.
		/// </summary>
		private void ExecuteEnqueuedAdCommand()
		{
			if (currentAdCommand == null && !IsAdCommandQueueEmpty())
			{
				currentAdCommand = adCommandQueue.Dequeue();
				
				ExecuteAdCommand(currentAdCommand);
			}	
		}
		
		/// <summary>
		/// Called after the command is already stored as current, so any enqueue made while it runs
		/// only adds to the queue and does not start a second command.
		/// </summary>
		protected abstract void ExecuteAdCommand(IAdCommand adCommand);

		#region Implementation of IAdVisibilityProvider

		public event EventHandler<AdVisibilityEventArgs> WillShow;
		public event EventHandler<AdVisibilityEventArgs> Shown;
		public event EventHandler Hidden;

		protected void OnWillShow(AdVisibilityEventArgs e)
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot leave a null invocation.
			EventHandler<AdVisibilityEventArgs> handler = WillShow;
			if (handler != null) handler(this, e);
		}

		protected void OnShown(AdVisibilityEventArgs e)
		{
			EventHandler<AdVisibilityEventArgs> handler = Shown;
			if (handler != null) handler(this, e);
		}

		protected void OnHidden(EventArgs e)
		{
			EventHandler handler = Hidden;
			if (handler != null) handler(this, e);
		}

		#endregion

		#region Implementation of IAdLifecycleProvider

		public event EventHandler Loaded;
		public event EventHandler FailedToLoad;
		public event EventHandler FailedToShow;

		protected void OnLoaded(EventArgs e)
		{
			EventHandler handler = Loaded;
			if (handler != null) handler(this, e);
		}

		protected void OnFailedToLoad(EventArgs e)
		{
			EventHandler handler = FailedToLoad;
			if (handler != null) handler(this, e);
		}

		protected void OnFailedToShow(EventArgs e)
		{
			EventHandler handler = FailedToShow;
			if (handler != null) handler(this, e);
		}

		#endregion

		#region Implementation of IAdClickProvider

		public event EventHandler AdClicked;

		protected void OnAdClicked(EventArgs e)
		{
			EventHandler handler = AdClicked;
			if (handler != null) handler(this, e);
		}

		#endregion

		/// <summary>
		/// The tag argument is not read; the one stored state is returned.
		/// </summary>
		protected AdState GetAdState(string tag = null)
		{
			return _currentAdState;
		}

		protected void SetAdState(AdState state, string tag = null)
		{
			_currentAdState = state;
			
			Log("SetAdState: " + state);
		}

		protected virtual bool LogEnabled { get { return false; } }

		/// <summary>
		/// Prints only when a subclass overrides LogEnabled to true, and prefixes the message with
		/// this object's ToString.
		/// </summary>
		protected void Log(string message)
		{
			if (LogEnabled)
			Debug.Log(string.Format("[{0}]: {1}", this, message));
		}
	}
}
