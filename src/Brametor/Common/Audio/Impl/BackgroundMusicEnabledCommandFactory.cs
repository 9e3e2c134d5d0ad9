/*
 * Command factory used while background music is on. Each request maps to its real command, with
 * the fade duration and completion callback passed through. Both factories implement
 * ICommandFactory, so callers can swap them to turn music on or off without changing how they
 * request commands.
 */
using System;
using Brametor.Common.Ads.API.Managers;

namespace Brametor.Common.Audio.Impl
{
    public class BackgroundMusicEnabledCommandFactory : ICommandFactory
    {
        public BackgroundMusicEnabledCommandFactory ()
        {
        }

        public CommandBase MakePlay (UnityEngine.AudioClip audioClip = null, float fadeInInSeconds = 0, Action onCompletion = null)
        {
            return new PlayCommand (audioClip, fadeInInSeconds, onCompletion);
        }

        public CommandBase MakeResume (float fadeInInSeconds = 0f, Action onCompletion = null)
        {
            return new ResumeCommand (fadeInInSeconds, onCompletion);
        }

        public CommandBase MakePause (float fadeOutInSeconds = 0f, Action onCompletion = null)
        {
            return new PauseCommand (fadeOutInSeconds, onCompletion);
        }

        public CommandBase MakeStop(float fadeOutInSeconds = 0f, Action onCompletion = null)
        {
            return new StopCommand (fadeOutInSeconds, onCompletion);
        }
    }
}
