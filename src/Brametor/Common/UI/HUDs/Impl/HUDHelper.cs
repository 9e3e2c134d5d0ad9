/*
 * Abstract factory for the common HUDs. Each method instantiates a prefab as a child of the given
 * UI root with NGUITools.AddChild and fetches the HUD component of the expected type. It then
 * initializes that component with a HUDSetup built by the subclass's MakeHUDSetup from the root's
 * UIRoot. Every method except MakeEmptyHUD then hands the HUD to the IHUDManager, which queues it.
 * Each returns the component so callers can subscribe to its events before it appears.
 */
using System;
using Brametor.Common.Audio.Impl;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public abstract class HUDHelper
    {
        #region Data members

        protected readonly IHUDManager HUDManager;
        /// <summary>
        /// Used only to pass to VignetteHUD, which plays its clip through it.
        /// </summary>
        protected readonly AudioManagerBase AudioManager;

        #endregion

        #region Constructors

        protected HUDHelper(IHUDManager hudManager, AudioManagerBase audioManager)
        {
            if (hudManager == null)
            {
                throw new ArgumentNullException("hudManager");
            }

            if (audioManager == null)
            {
                throw new ArgumentNullException("audioManager");
            }

            HUDManager = hudManager;
            AudioManager = audioManager;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Subclasses decide how the setup, including ScreenSize, is derived from the UIRoot. It is
        /// called once per spawned HUD.
        /// </summary>
        protected abstract HUDSetup MakeHUDSetup(UIRoot uiRoot);

        #endregion

        #region Spawn methods

        public SingleButtonHUD ShowSingleButtonHUD(GameObject uiRoot, GameObject hudPrefab, string title, string message,
            string btText)
        {
            var singleButtonHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            // GetComponent returns null if the prefab lacks a SingleButtonHUD, and the Init call
            // below then throws.
            var singleButtonHUD = singleButtonHUDGo.GetComponent<SingleButtonHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // Init runs before HUDManager.Show, so the overlay size and texts are stored before
            // the HUD can be activated.
            singleButtonHUD.Init(hudSetup, title, message, btText);
            // If another HUD is current, this one is only queued and stays inactive until that HUD
            // is dismissed.
            HUDManager.Show(singleButtonHUD);
            return singleButtonHUD;
        }

        public TwoButtonHUD ShowTwoButtonHUD(GameObject uiRoot, GameObject hudPrefab, string title, string message, string bt1Text, string bt2Text)
        {
            var twoButtonHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            var twoButtonHUD = twoButtonHUDGo.GetComponent<TwoButtonHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            twoButtonHUD.Init(hudSetup, title, message, bt1Text, bt2Text);
            HUDManager.Show(twoButtonHUD);
            return twoButtonHUD;
        }

        /// <summary>
        /// Title and message default to null, and TitleMessageHUD.Start copies them to its labels
        /// as they are.
        /// </summary>
        public SpinnerHUD ShowSpinner(GameObject uiRoot, GameObject hudPrefab, string title = null, string message = null)
        {
            var spinnerHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            var spinnerHUD = spinnerHUDGo.GetComponent<SpinnerHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            spinnerHUD.Init(hudSetup, title, message);
            HUDManager.Show(spinnerHUD);
            return spinnerHUD;
        }

        /// <summary>
        /// Not handed to HUDManager. The caller must call Show itself, and the manager neither
        /// queues this HUD nor routes back or menu presses to it.
        /// </summary>
        public EmptyHUD MakeEmptyHUD(GameObject uiRoot, GameObject hudPrefab)
        {
            var emptyHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            var emptyHUD = emptyHUDGo.GetComponent<EmptyHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            emptyHUD.Init(hudSetup);
            return emptyHUD;
        }

        public VignetteHUD ShowVignetteHUD(GameObject uiRoot, GameObject hudPrefab)
        {
            var vignetteHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            var vignetteHUD = vignetteHUDGo.GetComponent<VignetteHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // This is the only spawned HUD that receives the audio manager.
            vignetteHUD.Init(hudSetup, AudioManager);
            HUDManager.Show(vignetteHUD);
            return vignetteHUD;
        }
        
        public CloseButtonHUD ShowCloseButtonHUD(GameObject uiRoot, GameObject hudPrefab)
        {
            var closeButtonHUDGo = NGUITools.AddChild(uiRoot, hudPrefab);
            var closeButtonHUD = closeButtonHUDGo.GetComponent<CloseButtonHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            closeButtonHUD.Init(hudSetup);
            HUDManager.Show(closeButtonHUD);
            return closeButtonHUD;
        }

        #endregion
    }
}
