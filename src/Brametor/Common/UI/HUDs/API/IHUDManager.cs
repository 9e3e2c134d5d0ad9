/*
 * Shows HUDs, dismisses and returns the current one, and forwards scene changes and back or menu
 * presses, returning a bool for each press.
 */
using System;

namespace Brametor.Common.UI.HUDs.API
{
    public interface IHUDManager
    {
        void Show(IHUD hud);
        IHUD DismissCurrentHUD();

        void HandleSceneChanged();
        bool HandleBackButtonPressed();
        bool HandleMenuButtonPressed();

        event EventHandler HUDShown;
        event EventHandler HUDDismissed;
    }
}
