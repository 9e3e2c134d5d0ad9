/*
 * Stops background music without an audible fade. The base duration is fixed at 0, so FadeTo moves
 * the volume to 0 over zero seconds. Its callback then stops the source if it is playing and
 * reports completion.
 */
using System;
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;
using Action = System.Action;

namespace Brametor.Common.Audio.Impl
{
    public class MutedCommand : CommandBase
    {
        public MutedCommand(Action onCompletion) : base(0f, onCompletion)
        {
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.FadeTo (audioSource.volume, 0f, DurationInSeconds, () => {
                if (audioSource.isPlaying) {
                    audioSource.Stop ();
                }
                OnCompleted (EventArgs.Empty);
            });
        }
    }
}
