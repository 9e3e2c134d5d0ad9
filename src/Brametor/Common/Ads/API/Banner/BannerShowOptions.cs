/*
 * Banner show request with a screen position and an optional tag; sounds are always off because
 * the base receives false.
 */
using System;

namespace Brametor.Common.Ads.API.Banner {

	public class BannerShowOptions : AdShowOptions {
		public readonly BannerShowPosition Position;
		
		public BannerShowOptions(BannerShowPosition position, String tag = null) : base(tag, false) {
			Position = position;
		}
	}

}
