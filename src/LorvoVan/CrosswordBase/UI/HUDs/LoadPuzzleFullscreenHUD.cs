/*
 * Full-screen spinner that pins its content's anchors when the dismiss animation starts and
 * finishes dismissal when it ends.
 */
using Brametor.Common.UI.HUDs.Impl;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
    public class LoadPuzzleFullscreenHUD : SpinnerHUD
    {
        public UIWidget Contents;

        public void HandleLoadPuzzleFullscreenDismissAnimationStart()
        {
            Contents.updateAnchors = UIRect.AnchorUpdate.OnStart;
        }

        public void HandleLoadPuzzleFullscreenDismissAnimationEnd()
        {
            HandleHUDDismissed(true);
        }
    }

}
