/*
 * Shows a HeyZap fullscreen ad and guarantees a single outcome. Start notifies the base, launches
 * a four-second watchdog, then calls the subclass's Show. Whichever comes first wins: the
 * listener's shown event, its show-failed event, or the watchdog expiring. The winner sets
 * showAttemptHandled, raises Shown or FailedToShow, and calls the matching abstract handler; later
 * arrivals do nothing.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands
{
	using Brametor.Common.Ads.API.Fullscreen;
	using Brametor.Common.Ads.API.Fullscreen.Commands;
	using Brametor.Common.Ads.Impl.Base.Fullscreen;
	using System;
	using System.Collections;
	using UnityEngine;

	public abstract class HeyZapShowFullscreenAdCommand : HeyZapFullscreenAdCommandBase, IShowFullscreenAdCommand
	{
		#region data & creation..
		
		private readonly object _syncRoot = new object();
        /// <summary>
        /// Guarded by _syncRoot. Once it is true, no later callback or watchdog expiry can raise a
        /// second outcome.
        /// </summary>
        private bool showAttemptHandled;
		
		protected HeyZapShowFullscreenAdCommand(FullscreenAdShowOptions options, IFullscreenAdDisplayListener listener)
			: base(listener)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			Options = options;
		}

		#endregion //..data & creation


		#region abstract/virtual..

		protected abstract void Show();

        protected abstract void HandleFullscreenAdShown();

        protected abstract void HandleFullscreenAdFailedToShow();

		#endregion //..abstract/virtual


		#region AdCommandBase..

		protected override bool RequiresAdDisplayListenerEvents { get { return true; } }
		
		#endregion //..AdCommandBase


		#region IShowFullscreenAdCommand..

		public event EventHandler Shown;

		public event EventHandler FailedToShow;
		
        protected void OnShown(EventArgs e)
        {
            var handler = Shown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnFailedToShow(EventArgs e)
        {
            var handler = FailedToShow;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void Start()
        {
			NotifyStart();

			// Started before Show, so the timeout also covers a Show that never produces any
			// callback.
			new Task(RunBaseCallbacksWatchdog(), true);

			Show();
        }

        public FullscreenAdShowOptions Options { get; private set; }
        #endregion //..IShowFullscreenAdCommand


        #region overrides..

        protected override void HandleInterstitialShown()
        {
            // The lock makes the check and the set a single step when the listener and the
            // watchdog run on different threads.
            lock (_syncRoot)
            {
                if (!showAttemptHandled)
                {
                    showAttemptHandled = true;

                    OnShown(EventArgs.Empty);

                    HandleFullscreenAdShown();
                }
            }
        }

        protected override void HandleInterstitialShowFailed()
        {
			lock (_syncRoot)
            {
                if (!showAttemptHandled)
                {
                    showAttemptHandled = true;

                    OnFailedToShow(EventArgs.Empty);

                    HandleFullscreenAdFailedToShow();
                }
            }
        }
        
        /// <summary>
        /// Uses Unity's WaitForSeconds, which counts scaled time. For example, with no callback in
        /// the first 4 seconds, FailedToShow fires and HandleFullscreenAdFailedToShow runs; a shown
        /// event arriving at 5 seconds is then ignored.
        /// </summary>
        private IEnumerator RunBaseCallbacksWatchdog()
        {
            yield return new WaitForSeconds(4f);

            lock (_syncRoot)
            {
                if (!showAttemptHandled)
                {
                    showAttemptHandled = true;

                    OnFailedToShow(EventArgs.Empty);

                    HandleFullscreenAdFailedToShow();
                }
            }
        }

		#endregion //..overrides
	}
}
