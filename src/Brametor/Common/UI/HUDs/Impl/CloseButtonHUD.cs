/*
 * HUD that raises BtCloseClicked from its public close handler and, while
 * ForwardBackButtonToCloseButton is true, from the back button. The menu button is ignored.
 */
using System;
using QuaneLio.Common.Scenes;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class CloseButtonHUD : HUD
    {
        #region Data members

        /// <summary>
        /// Public so it can be set per prefab. When false, the back button does nothing for this
        /// HUD.
        /// </summary>
        public bool ForwardBackButtonToCloseButton = true;

        #endregion

        #region Events

        public event EventHandler BtCloseClicked;

        protected virtual void OnBtCloseClicked(EventArgs e)
        {
            var handler = BtCloseClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IBackButtonListener implementation

        public override void OnBackButtonPressed()
        {
            if (ForwardBackButtonToCloseButton)
            {
                OnBtCloseClicked(EventArgs.Empty);
            }
        }

        #endregion

        #region IMenuButtonListener implementation

        public override void OnMenuButtonPressed()
        {
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Parameterless so it can be hooked to the close button. Unlike the button handlers in
        /// SingleButtonHUD and TwoButtonHUD, it does not check ForwardButtonEvents, so it raises
        /// the event in any state.
        /// </summary>
        public void HandleBtCloseClicked()
        {
            OnBtCloseClicked(EventArgs.Empty);
        }

        #endregion

    }
}
