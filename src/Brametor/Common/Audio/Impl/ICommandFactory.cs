/*
 * Builds audio commands for play, resume, pause and stop. Each takes an optional fade duration in
 * seconds, which defaults to zero, and an optional completion callback. Play also accepts an
 * optional clip.
 */
using System;

namespace Brametor.Common.Audio.Impl
{
    public interface ICommandFactory
    {
        CommandBase MakePlay(UnityEngine.AudioClip audioClip = null, float fadeInInSeconds = 0f, Action onCompletion = null);
        CommandBase MakeResume(float fadeInInSeconds = 0f, Action onCompletion = null);
        CommandBase MakePause(float fadeOutInSeconds = 0f, Action onCompletion = null);
        CommandBase MakeStop(float fadeOutInSeconds = 0f, Action onCompletion = null);
    }
}
