/*
 * Title/message HUD whose rotate tween runs while it is visible. It ignores back and menu buttons,
 * so only code can close it.
 */
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class SpinnerHUD : TitleMessageHUD
    {
        #region Data members

        public UITweener TweenRotateSpinner;

        #endregion

        #region IHUD implementation

        public override void Show()
        {
            base.Show();
            // Enabled after base.Show whether or not the state allowed the show.
            TweenRotateSpinner.enabled = true;
        }

        public override void Dismiss()
        {
            // Dismiss is virtual, so a deferred Dismiss stored by HUD comes back here. The tween
            // therefore stops at the first request and is disabled again when the deferred call
            // runs.
            TweenRotateSpinner.enabled = false;
            base.Dismiss();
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
    }
}
