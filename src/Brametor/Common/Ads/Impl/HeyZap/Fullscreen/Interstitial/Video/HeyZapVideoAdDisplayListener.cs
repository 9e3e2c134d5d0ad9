/*
 * Holds the single display listener for HeyZap video ads. Creating the static instance registers
 * the inherited handler with the video SDK once, and the video manager passes this object to its
 * commands.
 */
using Heyzap;

namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial.Video
{    
    public class HeyZapVideoAdDisplayListener : HeyZapFullscreenAdDisplayListenerBase
    {
        private static readonly HeyZapVideoAdDisplayListener _instance = new HeyZapVideoAdDisplayListener();

        private HeyZapVideoAdDisplayListener()
        {
            HZVideoAd.SetDisplayListener(HandleAdDisplayListenerEvent);
        }

        public static HeyZapVideoAdDisplayListener Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
