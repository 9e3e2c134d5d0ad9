/*
 * Starts the source without checking its state and fades its volume toward 0.05 over the given
 * duration, reporting completion from the fade callback. It is the counterpart of PauseCommand,
 * which leaves the source paused at volume zero.
 */
using System;
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public class ResumeCommand : CommandBase
    {
        public ResumeCommand(float durationInSeconds, Action onCompletion) : base(durationInSeconds, onCompletion)
        {
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.Play ();
            audioSource.FadeTo (audioSource.volume, 0.05f, DurationInSeconds, () => {
                OnCompleted (System.EventArgs.Empty);
            });
        }
    }
}
