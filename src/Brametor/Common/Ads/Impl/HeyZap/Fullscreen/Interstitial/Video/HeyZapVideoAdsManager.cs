/*
 * Plugs HeyZap video ads into the shared interstitial manager base, so video ads follow the same
 * flow as interstitials. It returns the video display listener singleton, checks availability
 * against both the base state and the video SDK, and builds video load and show commands that all
 * share that listener.
 */
using System;
using Brametor.Common.Ads.API.Fullscreen.Commands;
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands.Video;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Video
{
    public class HeyZapVideoAdsManager : InterstitialAdsManagerBase
    {
        protected override IFullscreenAdDisplayListener InterstitialAdDisplayListener
        {
            get
            {
                return HeyZapVideoAdDisplayListener.Instance;
            }
        }

        public override bool IsLoaded
        {
            get
            {
                // Both conditions must hold; a base state that says loaded still reports false
                // while the video SDK has no ad available.
                return base.IsLoaded && HZVideoAd.IsAvailable();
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
            return new HeyZapShowVideoAdCommand(options, shown, InterstitialAdDisplayListener);
        }

        protected override ILoadFullscreenAdCommand MakeLoadFullscreenAdCommand()
        {
            return new HeyZapLoadVideoAdCommand(InterstitialAdDisplayListener);
        }
    }
}
