/*
 * HUD with no content that ignores back and menu buttons and sits at the interaction-blocker panel
 * depth instead of the normal HUD depth. HUDHelper.MakeEmptyHUD creates it without queuing it in
 * the HUD manager.
 */
using Brametor.Common.UI.Impl.Components;

namespace Brametor.Common.UI.HUDs.Impl
{
    public class EmptyHUD : HUD
    {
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

        #region Template methods

        /// <summary>
        /// Read by SetupHUD during Init, so this overrides the depth given to Panel.
        /// </summary>
        protected override int HUDPanelDepth
        {
            get
            {
                return UIComponentsContants.UIInteractionBlockerPanelDepth;
            }
        }

        #endregion
    }
}
