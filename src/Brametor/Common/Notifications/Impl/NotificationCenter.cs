/*
 * Static broadcast point for notifications: PostNotification rejects null, then wraps the
 * notification in NotificationEventArgs and passes it to the current NotificationPosted
 * subscribers.
 */
using System;

namespace Brametor.Common.Notifications.Impl
{
    public static class NotificationCenter
    {
        #region Event 
        public static event EventHandler<NotificationEventArgs> NotificationPosted;

        private static void OnNotificationPosted(NotificationEventArgs e)
        {
            var handler = NotificationPosted;
            if (handler != null)
                handler(null, e);
        }
        #endregion

        public static void PostNotification(Brametor.Common.Notifications.API.INotification notification)
        {
            if (notification == null)
                throw new ArgumentNullException("notification");

            OnNotificationPosted(new NotificationEventArgs(notification));
        }
    }
}
