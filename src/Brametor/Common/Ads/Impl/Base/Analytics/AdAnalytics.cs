/*
 * Logs fullscreen ad shows and clicks to analytics with the ad's tag.
 * StartLoggingFullscreenAdEvents must be called before anything is logged. Each Shown event
 * records its options, and a later click is tagged with those options.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using Brametor.Common.Analytics.API;

namespace Brametor.Common.Ads.Impl.Base.Analytics {
	public class AdAnalytics {

		readonly IAnalytics analytics;
		readonly IAdVisibilityProvider fullscreenAdVisibility;
		readonly IAdClickProvider fullscreenAdClicks;

		/// <summary>
		/// Tag source for click events; it stays null until the first Shown event.
		/// </summary>
		AdShowOptions lastShownAdOptions;

		public AdAnalytics(IAnalytics analytics,
						   IAdVisibilityProvider fullscreenAdVisibility,
						   IAdClickProvider fullscreenAdClicks) {

			this.analytics = analytics;
			this.fullscreenAdVisibility = fullscreenAdVisibility;
			this.fullscreenAdClicks = fullscreenAdClicks;
		}

		public void StartLoggingFullscreenAdEvents() {
			fullscreenAdVisibility.Shown += HandleFullscreenAdShown;
			fullscreenAdClicks.AdClicked += HandleFullscreenAdClicked;
		}

		void HandleFullscreenAdShown(object sender, AdVisibilityEventArgs e) {
			lastShownAdOptions = e.Options;

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Tag", lastShownAdOptions.Tag);
			analytics.LogEvent("FullscreenAdShown", parameters);
		}

		void HandleFullscreenAdClicked(object sender, EventArgs e) {
			// Clicks that arrive before any fullscreen ad was shown are not logged.
			if(lastShownAdOptions != null) {
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Tag", lastShownAdOptions.Tag);
				analytics.LogEvent("FullscreenAdClicked", parameters);
			}
		}
	}

}
