/*
 * Event data that gives listeners the screen rectangle a banner covers once shown, as a Unity
 * Rect.
 */
using System;
using UnityEngine;

namespace Brametor.Common.Ads.API.Banner {

	public class ShownBannerAdEventArgs : EventArgs {
		public readonly Rect BannerDimensions;
		
		public ShownBannerAdEventArgs(Rect bannerDimensions) {
			BannerDimensions = bannerDimensions;
		}
	}

}
