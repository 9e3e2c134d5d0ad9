/*
 * Play command for the muted case. It loads the clip onto the source but, unlike PlayCommand,
 * never calls Play. It then runs the same fade toward volume 0.05 and reports completion from the
 * fade callback.
 */
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public class MutedPlayCommand : PlayCommand
    {
        public MutedPlayCommand(AudioClip audioClip, float durationInSeconds, System.Action onCompletion) : base(audioClip, durationInSeconds, onCompletion)
        {
        }

        public override void Execute (AudioSource audioSource)
        {
            audioSource.clip = Clip;
            audioSource.FadeTo (audioSource.volume, 0.05f, DurationInSeconds, () => {
                OnCompleted (System.EventArgs.Empty);
            });
        }
    }
}
