/*
 * Event payload that carries the posted notification to NotificationPosted handlers in a readonly
 * field.
 */
using System;

namespace Brametor.Common.Notifications.Impl
{
    public class NotificationEventArgs : EventArgs
    {
        public readonly API.INotification Notification;

        public NotificationEventArgs(API.INotification notification)
        {
            Notification = notification;
        }
    }
}
