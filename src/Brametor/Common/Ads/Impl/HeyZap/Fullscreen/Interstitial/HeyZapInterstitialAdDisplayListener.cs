/*
 * Holds the single display listener for HeyZap interstitials. Its private constructor registers
 * the inherited handler with the interstitial SDK once, when the static instance is created, and
 * the interstitial manager gives this same object to every command it builds.
 */
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial
{    
    public class HeyZapInterstitialAdDisplayListener : HeyZapFullscreenAdDisplayListenerBase
    {
        private static readonly HeyZapInterstitialAdDisplayListener _instance = new HeyZapInterstitialAdDisplayListener();

        private HeyZapInterstitialAdDisplayListener()
        {
            HZInterstitialAd.SetDisplayListener(HandleAdDisplayListenerEvent);
        }

        public static HeyZapInterstitialAdDisplayListener Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
