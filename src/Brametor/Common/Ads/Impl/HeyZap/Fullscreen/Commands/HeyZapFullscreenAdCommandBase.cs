/*
 * Base for HeyZap fullscreen commands that turns the six events of an injected fullscreen display
 * listener into virtual Handle methods. The base class decides when to subscribe and unsubscribe.
 * Subclasses override only the stubs they need, so other events are received and ignored. Because
 * the listener is passed in rather than fixed, the same command code can serve any fullscreen
 * listener that implements IFullscreenAdDisplayListener.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands
{
	using Brametor.Common.Ads.Impl.Base.Commands;
	using Brametor.Common.Ads.Impl.Base.Fullscreen;
	using System;
	using UnityEngine;
    using Heyzap;

    public abstract class HeyZapFullscreenAdCommandBase : AdCommandBase
	{
		#region data & creation..

		/// <summary>
		/// Both subscription methods use this field, and being readonly it is the same object at
		/// subscribe and unsubscribe time.
		/// </summary>
		private readonly IFullscreenAdDisplayListener listener;

		protected HeyZapFullscreenAdCommandBase(IFullscreenAdDisplayListener listener)
		{
			this.listener = listener;
		}

		#endregion //..data & creation


		#region AdCommandBase..

		protected override void RegisterForAdDisplayListenerEvents()
        {
			listener.Available += Listener_Available;
            listener.FetchFailed += Listener_FetchFailed;
            listener.ShowFailed += Listener_ShowFailed;
            listener.Shown += Listener_Shown;
            listener.Hidden += Listener_Hidden;
            listener.Clicked += Listener_Clicked;
        }

        /// <summary>
        /// Mirrors the subscriptions above one for one. An event added in one method but not the
        /// other would keep the command attached to the listener after the base unregisters it.
        /// </summary>
        protected override void UnregisterForAdDisplayListenerEvents()
        {
            listener.Available -= Listener_Available;
            listener.FetchFailed -= Listener_FetchFailed;
            listener.ShowFailed -= Listener_ShowFailed;
            listener.Shown -= Listener_Shown;
            listener.Hidden -= Listener_Hidden;
            listener.Clicked -= Listener_Clicked;
        }

		#endregion //..AdCommandBase


		#region overridable stubs..

		/// <summary>
		/// The load command overrides Available and FetchFailed; the show command overrides Shown
		/// and ShowFailed.
		/// </summary>
		protected virtual void HandleInterstitialAvailable() { }

        protected virtual void HandleInterstitialFetchFailed() { }

        protected virtual void HandleInterstitialShowFailed() { }

        protected virtual void HandleInterstitialShown() { }

        protected virtual void HandleInterstitialHidden() { }

        protected virtual void HandleInterstitialClicked() { }

		#endregion //..stubs


		#region manager listeners..

		private void Listener_Clicked(object sender, EventArgs e)
        {
            HandleInterstitialClicked();
        }

        private void Listener_Hidden(object sender, EventArgs e)
        {
			HandleInterstitialHidden();
        }

        private void Listener_Shown(object sender, EventArgs e)
        {
			HandleInterstitialShown();
        }

        private void Listener_ShowFailed(object sender, EventArgs e)
        {
            HandleInterstitialShowFailed();
        }

        private void Listener_FetchFailed(object sender, EventArgs e)
        {
            HandleInterstitialFetchFailed();
        }

        private void Listener_Available(object sender, EventArgs e)
        {
			HandleInterstitialAvailable();
        }

		#endregion //..mananger listeners
	}
}
