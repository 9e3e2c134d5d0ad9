/*
 * Supplies the HeyZap interstitial pieces to the shared interstitial manager base: the singleton
 * display listener, an availability check, and factories for load and show commands. Both
 * factories hand the commands the same listener, so fetch and show results reach them through one
 * registration with the SDK.
 */
using System;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial
{
    public class HeyZapInterstitialAdsManager : InterstitialAdsManagerBase
    {
        protected override IFullscreenAdDisplayListener InterstitialAdDisplayListener
        {
            get
            {
                return HeyZapInterstitialAdDisplayListener.Instance;
            }
        }

        public override bool IsLoaded
        {
            get
            {
                // True only when both the base's state and the SDK report an ad; either one saying
                // no makes this false.
                return base.IsLoaded && HZInterstitialAd.IsAvailable();
            }
        }

        protected override bool LogEnabled
        {
            get
            {
                return false;
            }
        }

        protected override IShowFullscreenAdCommand MakeShowFullscreenAdCommand(FullscreenAdShowOptions options, Action shown)
        {
            return new HeyZapShowInterstitialAdCommand(options, shown, InterstitialAdDisplayListener);
        }

        protected override ILoadFullscreenAdCommand MakeLoadFullscreenAdCommand()
        {
            return new HeyZapLoadInterstitialAdCommand(InterstitialAdDisplayListener);
        }
    }
}
