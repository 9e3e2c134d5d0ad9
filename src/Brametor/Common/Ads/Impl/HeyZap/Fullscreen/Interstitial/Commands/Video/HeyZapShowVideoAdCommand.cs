/*
 * Shows a HeyZap video ad with the interstitial show command's behaviour: it inherits the
 * tag-carrying options, the shown callback followed by finishing, and finishing on failure.
 */
using System;
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Brametor.Common.Ads.API.Fullscreen;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands.Video
{
    public class HeyZapShowVideoAdCommand : HeyZapShowInterstitialAdCommand
    {
        public HeyZapShowVideoAdCommand(FullscreenAdShowOptions options, Action shown,
            IFullscreenAdDisplayListener listener)
            : base(options, shown, listener)
        {
        }

        /// <summary>
        /// Only the SDK target changes; the options built by the base overload are passed through
        /// as they are.
        /// </summary>
        protected override void Show(HZShowOptions showOptions)
        {
            HZVideoAd.ShowWithOptions(showOptions);
        }

        public override string ToString()
        {
            return string.Format("[HeyZapShowVideoAdCommand]");
        }
    }
}
