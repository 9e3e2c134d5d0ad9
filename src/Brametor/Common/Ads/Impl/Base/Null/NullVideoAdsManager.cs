/*
 * A distinct type for video slots that behaves exactly like NullInterstitialAdsManager.
 */
namespace Brametor.Common.Ads.Impl.Base.Null
{
	public class NullVideoAdsManager : NullInterstitialAdsManager
	{
		public NullVideoAdsManager()
        {

        }
	}
}
