/*
 * Title/message HUD with two labeled buttons. Each button handler raises its own event only while
 * the HUD is fully shown. The back button acts as a tap outside rather than choosing either
 * button.
 */
using System;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class TwoButtonHUD : TitleMessageHUD
    {
        #region Data members

        public UILabel LbBt1;
        public UILabel LbBt2;

        /// <summary>
        /// Copied into LbBt1 in Start, as Bt2Text is into LbBt2.
        /// </summary>
        protected string Bt1Text { get; private set; }

        protected string Bt2Text { get; private set; }

        #endregion

        #region Events

        public event EventHandler Bt1Clicked;
        public event EventHandler Bt2Clicked;

        protected virtual void OnBt1Clicked(EventArgs e)
        {
            var handler = Bt1Clicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnBt2Clicked(EventArgs e)
        {
            var handler = Bt2Clicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IBackButtonListener implementation

        /// <summary>
        /// Raises TappedOutside, only when Shown. Neither Bt1Clicked nor Bt2Clicked is raised.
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
        /// Chains through TitleMessageHUD.Init, then stores both button texts for Start.
        /// </summary>
        public void Init(HUDSetup hudSetup, string title, string message, string bt1Text, string bt2Text)
        {
            Init(hudSetup, title, message);
            Bt1Text = bt1Text;
            Bt2Text = bt2Text;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Bt1 and Bt2 handlers both drop clicks outside the Shown state.
        /// </summary>
        public void HandleBt1Clicked()
        {
            if (ForwardButtonEvents)
            {
                OnBt1Clicked(EventArgs.Empty);
            }
        }

        public void HandleBt2Clicked()
        {
            if (ForwardButtonEvents)
            {
                OnBt2Clicked(EventArgs.Empty);
            }
        }

        #endregion

        #region Template methods

        protected override void Start()
        {
            base.Start();

            // Unlike LbTitle and LbMessage, these labels are not null-checked, so a prefab missing
            // either one throws here.
            LbBt1.text = Bt1Text;
            LbBt2.text = Bt2Text;
        }

        #endregion
    }
}
