/*
 * Shows a HeyZap interstitial as a command. The base's Show hook builds SDK options carrying the
 * request's tag and passes them to a virtual overload, which the video command overrides to target
 * another ad format. When the listener reports the ad shown, the caller's callback runs and then
 * the command finishes; a failed show only finishes.
 */
using System;
using Brametor.Common.Ads.Impl.Base.Fullscreen;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands;
using Brametor.Common.Ads.API.Fullscreen;
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Commands
{
    public class HeyZapShowInterstitialAdCommand : HeyZapShowFullscreenAdCommand
    {
        private readonly Action shown;

        public HeyZapShowInterstitialAdCommand(FullscreenAdShowOptions options, Action shown,
            IFullscreenAdDisplayListener listener)
            : base(options, listener)
        {
            this.shown = shown;
        }

        protected override void Show()
        {
            Show(GetHZInterstitialShowOptions());
        }

        protected override void HandleFullscreenAdShown()
        {
            shown.InvokeSafely();
            OnFinished(EventArgs.Empty);
        }

        protected override void HandleFullscreenAdFailedToShow()
        {
            OnFinished(EventArgs.Empty);
        }

        protected virtual void Show(HZShowOptions showOptions)
        {
            HZInterstitialAd.ShowWithOptions(showOptions);
        }

        private HZShowOptions GetHZInterstitialShowOptions()
        {
            // Only the tag is copied from the request; the other SDK options keep their defaults.
            return new HZShowOptions { Tag = Options.Tag };
        }

        public override string ToString()
        {
            return string.Format("[HeyZapShowInterstitialAdCommand: ]");
        }
    }
}
