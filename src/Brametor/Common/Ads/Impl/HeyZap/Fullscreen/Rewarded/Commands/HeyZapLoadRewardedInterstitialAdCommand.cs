/*
 * Loads a HeyZap rewarded (incentivized) ad. The inherited load command drives the process, and
 * this class only chooses the incentivized SDK fetch. It takes the rewarded listener type, so the
 * manager passes it the rewarded listener singleton.
 */
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Rewarded;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Rewarded.Commands
{
    public class HeyZapLoadRewardedInterstitialAdCommand : HeyZapLoadFullscreenAdCommand
    {
        public HeyZapLoadRewardedInterstitialAdCommand(IRewardedInterstitialAdDisplayListener listener)
            : base(listener)
        {
        }

        protected override void Fetch()
        {
            HZIncentivizedAd.Fetch();
        }

        public override string ToString()
        {
            return string.Format("[HeyZapLoadRewardedInterstitialAdCommand: ]");
        }
    }
}
