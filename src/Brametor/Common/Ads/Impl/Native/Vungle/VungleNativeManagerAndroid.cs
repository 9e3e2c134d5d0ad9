/*
 * Turns Vungle ad sound on or off on Android through Unity's Java bridge, going from the Vungle
 * publisher singleton to its global ad config; other platforms skip the call.
 */
using System;
using UnityEngine;

namespace Brametor.Common.Ads.Impl.Native.Vungle
{
    public class VungleNativeManagerAndroid : INativeAdNetworkManager
    {
        public VungleNativeManagerAndroid()
        {
        }

        public void SetSoundEnabled(bool enabled)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                try
                {
                    using (var vungle = new AndroidJavaClass("com.vungle.publisher.VunglePub"))
                    {
                        var instance = vungle.CallStatic<AndroidJavaObject>("getInstance");
                        var global = instance.Call<AndroidJavaObject>("getGlobalAdConfig");
                        // Without a global config nothing is set. A failing Java call, or a null
                        // instance, throws, and the catch below logs the exception instead of
                        // letting it reach the caller.
                        if (global != null)
                        {
                            global.Call("setSoundEnabled", enabled);   
                        }                        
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
