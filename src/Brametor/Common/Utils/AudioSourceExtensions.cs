using System;
using System.Collections;
using UnityEngine;

namespace Brametor.Common.Utils
{
    public static class AudioSourceExtensions
    {
        /// <summary>
        /// Moves the volume from one value to another over the given seconds, then calls onDone. No
        /// duration sets the volume at once.
        /// </summary>
        public static void FadeTo(this AudioSource audioSource, float fromVolume, float toVolume, float seconds, Action onDone)
        {
            new Task(Fade(audioSource, fromVolume, toVolume, seconds, onDone));
        }

        private static IEnumerator Fade(AudioSource audioSource, float fromVolume, float toVolume, float seconds, Action onDone)
        {
            for (float elapsed = 0f; elapsed < seconds; elapsed += Time.deltaTime)
            {
                audioSource.volume = Mathf.Lerp(fromVolume, toVolume, elapsed / seconds);
                yield return null;
            }
            audioSource.volume = toVolume;
            onDone.InvokeSafely();
        }
    }
}
