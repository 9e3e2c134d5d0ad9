/*
 * Command factory used while background music is off. Play goes to MutedPlayCommand, which loads
 * the clip without starting playback. Resume, pause and stop all become a MutedCommand, which
 * takes the volume to zero over a zero duration and stops the source, so the requested fade times
 * are ignored for those three.
 */
using System;
using Brametor.Common.Ads.API.Managers;

namespace Brametor.Common.Audio.Impl
{
    public class BackgroundMusicDisabledCommandFactory : ICommandFactory
    {
        public BackgroundMusicDisabledCommandFactory ()
        {
        }

        public CommandBase MakePlay (UnityEngine.AudioClip audioClip = null, float fadeInInSeconds = 0, Action onCompletion = null)
        {
            return new MutedPlayCommand (audioClip, fadeInInSeconds, onCompletion);
        }

        public CommandBase MakeResume (float fadeInInSeconds = 0f, Action onCompletion = null)
        {
            return new MutedCommand(onCompletion);
        }

        public CommandBase MakePause (float fadeOutInSeconds = 0f, Action onCompletion = null)
        {
            return new MutedCommand(onCompletion);
        }

        public CommandBase MakeStop(float fadeOutInSeconds = 0f, Action onCompletion = null)
        {
            return new MutedCommand(onCompletion);
        }
    }
}
