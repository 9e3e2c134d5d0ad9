/*
 * Overlay contract with show and dismiss, events for both and for taps outside, its setup, and
 * flags for whether it was shown or dismissed. It also handles back and menu presses.
 */
using QuaneLio.Common.Scenes;
using Brametor.Common.Scenes;
using System;

namespace Brametor.Common.UI.HUDs.API
{
    public interface IHUD : IBackButtonListener, IMenuButtonListener
    {
        void Show();
        void Dismiss();

        event EventHandler Shown;
        event EventHandler Dismissed;

        event EventHandler TappedOutside;

        HUDSetup HUDSetup { get; }
        bool WasShown { get; }
        bool WasDismissed { get; }
    }
}
