/*
 * Fades the source's volume to zero over the given duration and only then pauses it, leaving the
 * clip and position in place. Completion is reported after the pause.
 */
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public class PauseCommand : CommandBase
    {
        public PauseCommand(float durationInSeconds, System.Action onCompletion) : base(durationInSeconds, onCompletion)
        {
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.FadeTo (audioSource.volume, 0f, DurationInSeconds, () => {
                audioSource.Pause ();
                OnCompleted (System.EventArgs.Empty);
            });
        }
    }
}
