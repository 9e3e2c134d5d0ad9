/*
 * Bridges the shared HeyZap banner display listener to banner commands. When the base asks, it
 * subscribes to the listener's loaded, error and click events, and turns each into a virtual
 * Handle method that subclasses override for the events they care about.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner.Commands
{
	using Brametor.Common.Ads.Impl.Base.Banner;
    using Brametor.Common.Ads.Impl.Base.Commands;
    using System;
	
	public abstract class HeyZapBannerAdCommandBase : AdCommandBase
	{
		#region AdCommandBase..

		protected override void RegisterForAdDisplayListenerEvents()
        {
            listener.BannerLoaded += Listener_BannerLoaded;
            listener.BannerError += Listener_BannerError;
            listener.BannerClicked += Listener_BannerClicked;
        }

        /// <summary>
        /// Removes exactly the handlers added above. Keep the two lists in step so that a command
        /// stops reacting once the base unregisters it.
        /// </summary>
        protected override void UnregisterForAdDisplayListenerEvents()
        {
            listener.BannerLoaded -= Listener_BannerLoaded;
            listener.BannerError -= Listener_BannerError;
            listener.BannerClicked -= Listener_BannerClicked;
        }

		#endregion //..AdCommandBase


		#region overridable stubs..

		protected virtual void HandleBannerLoaded() { }

        protected virtual void HandleBannerError() { }

        protected virtual void HandleBannerClick() { }

		#endregion //..stubs


		#region manager listeners..

		private void Listener_BannerLoaded(object sender, EventArgs e)
        {
            HandleBannerLoaded();
        }

        private void Listener_BannerError(object sender, EventArgs e)
        {
            HandleBannerError();
        }

        private void Listener_BannerClicked(object sender, EventArgs e)
        {
            HandleBannerClick();
        }

		#endregion //..manager listeners


		#region helpers..

		/// <summary>
		/// Reads the singleton on each access, so subscribing and unsubscribing always touch the
		/// same instance.
		/// </summary>
		private IBannerAdDisplayListener listener { get { return HeyZapBannerAdDisplayListener.Instance; } }

		#endregion //..helpers
		
    }
}
