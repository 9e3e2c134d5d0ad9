/*
 * Event data that gives listeners the show options of the ad whose visibility changed.
 */
using System;

namespace Brametor.Common.Ads.API {

	public class AdVisibilityEventArgs : EventArgs {
		public readonly AdShowOptions Options;
		
		public AdVisibilityEventArgs(AdShowOptions options) {
			Options = options;
		}
	}

}
