/*
 * A single process-wide listener that receives HeyZap banner callbacks and rebroadcasts them as
 * .NET events. The instance is created during static initialization, and its constructor registers
 * one display listener with HZBannerAd. Each callback's state string is mapped to BannerLoaded,
 * BannerError or BannerClicked. Every command subscribed to the instance receives each event.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner
{
	using Heyzap;
	using Brametor.Common.Ads.Impl.Base.Banner;
	using System;

	public class HeyZapBannerAdDisplayListener : IBannerAdDisplayListener
	{
		#region singleton..

		/// <summary>
		/// A static readonly initializer, so the instance and its HeyZap registration are created
		/// once per type.
		/// </summary>
		private static readonly HeyZapBannerAdDisplayListener _instance = new HeyZapBannerAdDisplayListener();

		private HeyZapBannerAdDisplayListener()
		{
			RegisterForBannerAdEvents();
		}

		public static HeyZapBannerAdDisplayListener Instance { get { return _instance; } }

		#endregion //..singleton
		
		#region IBannerAdDisplayListener..
		
		public event EventHandler BannerLoaded;

        public event EventHandler BannerError;

        public event EventHandler BannerClicked;

        /// <summary>
        /// Copies the delegate first, so a handler removed concurrently cannot leave a null to
        /// invoke.
        /// </summary>
        protected void OnBannerLoaded(EventArgs e)
        {
            var handler = BannerLoaded;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnBannerError(EventArgs e)
        {
            var handler = BannerError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnBannerClicked(EventArgs e)
        {
            var handler = BannerClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

		private void RegisterForBannerAdEvents()
        {
            var adListener = new HZBannerAd.AdDisplayListener((adState, adTag) =>
            {
				// Only these three states are forwarded and any other state string is ignored.
				// adTag is not used, so the events carry nothing about which banner they concern.
				if (string.Equals(adState, "banner-loaded"))
				{
					HandleBannerLoaded();
				}
				else if (string.Equals(adState, "banner-fetch_failed"))
				{
					HandleBannerError();
				}
				else if (string.Equals(adState, "banner-click"))
				{
					HandleBannerClick();
				}
            });

            HZBannerAd.SetDisplayListener(adListener);
        }

        #endregion //..IBannerAdDisplayListener


        #region helpers..

        private void HandleBannerLoaded()
        {
            OnBannerLoaded(EventArgs.Empty);
        }

        private void HandleBannerError()
        {
            OnBannerError(EventArgs.Empty);
        }

        private void HandleBannerClick()
        {
            OnBannerClicked(EventArgs.Empty);
        }

        #endregion //..helpers
	}
}
