/*
 * Loads a HeyZap video ad by reusing the interstitial load command and changing only the SDK fetch
 * call, so result handling stays with the inherited listener wiring.
 */
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands.Video
{
    public class HeyZapLoadVideoAdCommand : HeyZapLoadInterstitialAdCommand
    {
        public HeyZapLoadVideoAdCommand(IFullscreenAdDisplayListener listener)
            : base(listener)
        {
        }

        protected override void Fetch()
        {
            HZVideoAd.Fetch();
        }

        public override string ToString()
        {
            return string.Format("[HeyZapLoadVideoAdCommand]");
        }
    }
}
