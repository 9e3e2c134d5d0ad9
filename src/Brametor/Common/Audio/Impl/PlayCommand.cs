/*
 * Loads a clip onto the source, starts playback if the source is idle, and fades from the current
 * volume toward 0.05 over the given duration before reporting completion. Clip is protected so
 * that MutedPlayCommand can reuse it while skipping the Play call.
 */
using System;
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public class PlayCommand : CommandBase
    {
        protected readonly AudioClip Clip;

        public PlayCommand(AudioClip audioClip, float durationInSeconds, System.Action onCompletion) : base(durationInSeconds, onCompletion)
        {
            Clip = audioClip;
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.clip = Clip;
            // A source that is already playing is not restarted; only its clip and volume are
            // touched.
            if (!audioSource.isPlaying)
            {
                audioSource.Play ();
            }
            audioSource.FadeTo (audioSource.volume, 0.05f, DurationInSeconds, () => {
                OnCompleted (System.EventArgs.Empty);
            });
        }
    }
}
