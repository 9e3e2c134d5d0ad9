/*
 * Mutes or unmutes AdMob ads on Android by calling the Google Mobile Ads static setAppMuted
 * through Unity's Java bridge; on other platforms SetSoundEnabled does nothing.
 */
using System;
using UnityEngine;

namespace Brametor.Common.Ads.Impl.Native.AdMob
{
    public class AdMobNativeManagerAndroid : INativeAdNetworkManager
    {
        public AdMobNativeManagerAndroid()
        {
        }

        public void SetSoundEnabled(bool enabled)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    using (var admob = new AndroidJavaClass("com.google.android.gms.ads.MobileAds"))
                    {
                        // The SDK takes a muted flag, which is the opposite of enabled:
                        // SetSoundEnabled(false) sends true.
                        var isMuted = !enabled;
                        admob.CallStatic("setAppMuted", isMuted);                        
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }                
            }
        }
    }
}
