using System;

namespace Brametor.Common.Ads.API.Fullscreen {

	public class FullscreenAdShowOptions : AdShowOptions {
		public FullscreenAdShowOptions(String tag, bool soundsEnabled) : base(tag, soundsEnabled) {
		}
	}

}
