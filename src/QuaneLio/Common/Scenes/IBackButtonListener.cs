/*
 * Callback for back button presses.
 */
namespace QuaneLio.Common.Scenes
{
    public interface IBackButtonListener
    {
        void OnBackButtonPressed();
    }
}
