/*
 * Callback for menu button presses.
 */
namespace Brametor.Common.Scenes
{
    public interface IMenuButtonListener
    {
        void OnMenuButtonPressed();
    }
}
