/*
 * Turns string ad-state notifications into typed events for a fullscreen ad. A subclass passes
 * each state and tag to HandleAdDisplayListenerEvent, which raises the matching event with
 * EventArgs.Empty. It then always forwards the call to HandleExtraAdDisplayListenerEvents, so
 * subclasses can handle more states; only that hook sees the tag. Each raiser copies its delegate
 * to a local before the null check, so a handler removed between check and call cannot cause a
 * null invocation.
 */
using System;
using Brametor.Common.Ads.Impl.Base.Fullscreen;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial
{
    public abstract class HeyZapFullscreenAdDisplayListenerBase : IFullscreenAdDisplayListener
    {

        protected void HandleAdDisplayListenerEvent(string adState, string adTag)
        {
            // The comparison is ordinal and case-sensitive, so "Show" raises nothing here; a null
            // state matches no branch but still reaches the hook.
            if (string.Equals(adState, "show", StringComparison.Ordinal))
            {
                OnShown(EventArgs.Empty);
            }
			if (string.Equals(adState, "hide", StringComparison.Ordinal))
			{
				OnHidden(EventArgs.Empty);
			}
			if (string.Equals(adState, "click", StringComparison.Ordinal))
			{
				OnClicked(EventArgs.Empty);
			}
			if (string.Equals(adState, "available", StringComparison.Ordinal))
			{
				OnAvailable(EventArgs.Empty);
			}
			// Fetch failure is reported separately from the "failed" state below, which maps to
			// ShowFailed.
			if (string.Equals(adState, "fetch_failed", StringComparison.Ordinal))
			{
				OnFetchFailed(EventArgs.Empty);
			}
			if (string.Equals(adState, "audio_starting", StringComparison.Ordinal))
			{
				OnAudioStarting(EventArgs.Empty);
			}
			if (string.Equals(adState, "audio_finished", StringComparison.Ordinal))
			{
				OnAudioFinished(EventArgs.Empty);
			}
			if (string.Equals(adState, "failed", StringComparison.Ordinal))
			{
				OnShowFailed(EventArgs.Empty);
			}
            // Runs for recognised states too; "show" raises Shown and then still reaches the hook.
            HandleExtraAdDisplayListenerEvents(adState, adTag);
        }

		/// <summary>
		/// Empty by default; override it to react to states the dispatcher above ignores, using the
		/// tag if needed.
		/// </summary>
		protected virtual void HandleExtraAdDisplayListenerEvents(string adState, string adTag)
		{
		}
        

        public event EventHandler Available;
        public event EventHandler FetchFailed;
        public event EventHandler ShowFailed;
        public event EventHandler Shown;
        public event EventHandler Hidden;
        public event EventHandler Clicked;
        public event EventHandler AudioStarting;
        public event EventHandler AudioFinished;

        /// <summary>
        /// Each raiser passes this instance as the sender and runs nothing when there are no
        /// subscribers.
        /// </summary>
        protected void OnAvailable(EventArgs e)
        {
            EventHandler handler = Available;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnFetchFailed(EventArgs e)
        {
            EventHandler handler = FetchFailed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnShowFailed(EventArgs e)
        {
            EventHandler handler = ShowFailed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnShown(EventArgs e)
        {
            EventHandler handler = Shown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnHidden(EventArgs e)
        {
            EventHandler handler = Hidden;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnClicked(EventArgs e)
        {
            EventHandler handler = Clicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnAudioStarting(EventArgs e)
        {
            EventHandler handler = AudioStarting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnAudioFinished(EventArgs e)
        {
            EventHandler handler = AudioFinished;
            if (handler != null)
            {
                handler(this, e);
            }
        }
	}
}
