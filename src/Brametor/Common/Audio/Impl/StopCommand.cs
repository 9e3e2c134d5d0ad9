/*
 * Fades the source to zero over the given duration, then stops it and clears its clip, so a later
 * ResumeCommand has nothing to play until a PlayCommand loads a clip. Completion is reported last.
 */
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public class StopCommand : CommandBase
    {
        public StopCommand(float durationInSeconds, System.Action onCompletion) : base(durationInSeconds, onCompletion)
        {
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.FadeTo (audioSource.volume, 0f, DurationInSeconds, () => {
                audioSource.Stop ();
                audioSource.clip = null;
                OnCompleted (System.EventArgs.Empty);
            });
        }
    }
}
