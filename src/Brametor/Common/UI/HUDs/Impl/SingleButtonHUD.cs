/*
 * Title/message HUD with one labeled button. The button raises ButtonClicked, and the back button
 * raises TappedOutside, each only while the HUD is fully shown.
 */
using System;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class SingleButtonHUD : TitleMessageHUD
    {
        #region Data members

        /// <summary>
        /// Start copies ButtonText into it, so the label reflects Init only if Init ran before
        /// Start.
        /// </summary>
        public UILabel LbButton;

        protected string ButtonText { get; private set; }

        #endregion

        #region Events

        public event EventHandler ButtonClicked;

        protected virtual void OnButtonClicked(EventArgs e)
        {
            var handler = ButtonClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IBackButtonListener implementation

        /// <summary>
        /// Acts as a tap outside rather than a button click, so listeners receive TappedOutside and
        /// not ButtonClicked.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            HandleTapOutside();
        }

        #endregion

        #region IMenuButtonListener implementation

        public override void OnMenuButtonPressed()
        {
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Chains through TitleMessageHUD.Init and HUD.Init, so the overlay is sized before the
        /// button text is stored.
        /// </summary>
        public void Init(HUDSetup hudSetup, string title, string message, string buttonText)
        {
            Init(hudSetup, title, message);
            ButtonText = buttonText;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Clicks that arrive during the show or dismiss animation are dropped.
        /// </summary>
        public void HandleButtonClicked()
        {
            if (ForwardButtonEvents)
            {
                OnButtonClicked(EventArgs.Empty);
            }
        }

        #endregion

        #region Template methods

        protected override void Start()
        {
            base.Start();

            LbButton.text = ButtonText;
        }

        #endregion
    }
}
