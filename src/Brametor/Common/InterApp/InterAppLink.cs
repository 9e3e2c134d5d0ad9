/*
 * Pairs an app-scheme URL with a web URL for the same destination and builds two such pairs for
 * social profiles. The link helper opens only ExternalURL; AppURL is carried along but not read
 * there.
 */
using Brametor.Common.App;

namespace Brametor.Common.InterApp
{
	public class InterAppLink
	{
		public readonly string AppURL;
		public readonly string ExternalURL;

		public InterAppLink (string appURL, string externalURL)
		{
			AppURL = appURL;
			ExternalURL = externalURL;
		}
	}

	public static class InterAppLinkFactory {
		public static InterAppLink MakeLorvoVanProfileOnFacebook ()
		{
			return new InterAppLink (
				appURL: "fb://profile/000000000000000",
				externalURL: "https://www.facebook.com/lorvovan"
			);
		}

		public static InterAppLink MakeLorvoVanProfileOnTwitter ()
		{
			return new InterAppLink (
				appURL: "twitter://user?screen_name=brametormobi",
				externalURL: "https://twitter.com/brametormobi"
			);
		}
	}
}
