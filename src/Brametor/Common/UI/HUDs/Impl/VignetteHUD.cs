/*
 * HUD that plays a sound clip through the AudioManagerBase passed to Init and reports when its
 * show animation completes. It ignores back and menu buttons.
 */
using System;
using Brametor.Common.Audio.Impl;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class VignetteHUD : HUD
    {
        #region Data members

#pragma warning disable 649
        public AudioClip VignetteAudioClip;
#pragma warning restore 649
        /// <summary>
        /// Null until Init runs, so PlayVignetteSound before Init throws.
        /// </summary>
        private AudioManagerBase AudioManager;
        
        #endregion

        #region Events

        public event EventHandler AnimationCompleted;

        protected virtual void OnAnimationCompleted(EventArgs e)
        {
            var handler = AnimationCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IBackButtonListener implementation

        public override void OnBackButtonPressed()
        {
        }

        #endregion

        #region IMenuButtonListener implementation

        public override void OnMenuButtonPressed()
        {
        }

        #endregion

        #region Initialization

        public void Init(HUDSetup hudSetup, AudioManagerBase audioManager)
        {
            Init (hudSetup);
            AudioManager = audioManager;
        }

        #endregion

        #region Template methods

        /// <summary>
        /// Fails in Awake when the clip is not assigned in the prefab, before Init can run.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (VignetteAudioClip == null)
            {
                throw new ArgumentNullException("VignetteAudioClip");
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Public with no state check. It plays through the manager given in Init.
        /// </summary>
        public void PlayVignetteSound()
        {
            AudioManager.Play(VignetteAudioClip);
        }

        /// <summary>
        /// Finishes the HUD show first, which raises Shown and runs any deferred Dismiss, and only
        /// then raises AnimationCompleted. With a deferred Dismiss, AnimationCompleted therefore
        /// follows the start of dismissal.
        /// </summary>
        public void HandleVignetteShown()
        {
            HandleHUDShown();
            OnAnimationCompleted(EventArgs.Empty);
        }

        public void HandleVignetteDismissed()
        {
            // keepGameObject defaults to false, so this destroys the GameObject.
            HandleHUDDismissed();
        }

        #endregion
    }
}
