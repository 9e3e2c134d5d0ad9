/*
 * Base for background-music commands that act on an AudioSource and report when they finish.
 * Subclasses call OnCompleted once their fade ends. OnCompleted runs the constructor's callback
 * first and then raises Completed, so a caller can either pass an Action or subscribe to the
 * event.
 */
using System;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public abstract class CommandBase
    {
        /// <summary>
        /// Subclasses use this as the fade length passed to FadeTo.
        /// </summary>
        protected readonly float DurationInSeconds;
        
        private readonly Action onCompletion;

        protected CommandBase(float durationInSeconds, Action onCompletion)
        {
            DurationInSeconds = durationInSeconds;
            this.onCompletion = onCompletion;
        }

        public abstract void Execute(AudioSource audioSource);

        public event EventHandler Completed;

        protected virtual void OnCompleted (EventArgs e)
        {
            onCompletion.InvokeSafely();
            // The handler is copied to a local first, so the null check and the invoke see the
            // same delegate even if subscribers change in between.
            var completed = Completed;
            if (completed != null)
            {
                completed.Invoke(this, e);
            }
        }
    }
}
