/*
 * A check to run before showing an ad, and a notification to send after one is displayed.
 */
namespace Brametor.Common.Ads.API.Strategies
{
    public interface IAdDisplayStrategy
	{
		bool CanDisplayAd();
		void NotifyAdDisplayed();
	}
}
