/*
 * Fullscreen show request: the screen name becomes the tag, and the caller chooses the sound flag.
 */
using System;

namespace Brametor.Common.Ads.API.Fullscreen {

	public class FullscreenAdShowOptions : AdShowOptions {
		public FullscreenAdShowOptions(String screenName, bool soundEnabled) : base(screenName, soundEnabled) {
		}
	}

}
