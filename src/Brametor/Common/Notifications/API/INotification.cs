/*
 * In-app notification text with a title, message and footer, plus a display duration in
 * milliseconds.
 */
namespace Brametor.Common.Notifications.API
{
    public interface INotification
    {
        string Title { get; }
        string Message { get; }
        string Footer { get; }

        float DurationInMilliseconds { get; }
    }
}
