/*
 * Push notifications: register the device, send tag name and value pairs, and set the subscription
 * on or off.
 */
namespace Brametor.Common.PushNotifications.API
{
    public interface IRemoteNotificationManager
    {
        void RegisterForRemoteNotifications();

        void SendTag(string tagName, string tagValue);

        void SetSubscription(bool value);
    }
}
