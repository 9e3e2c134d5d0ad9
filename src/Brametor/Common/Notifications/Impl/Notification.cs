/*
 * Immutable notification value: the title, message, footer and display duration are fixed by the
 * constructor and exposed only through read-only properties.
 */
using Brametor.Common.Notifications.API;

namespace Brametor.Common.Notifications.Impl
{
    public class Notification : INotification
    {
        private readonly string title;
        private readonly string message;
        private readonly string footer;
        private readonly float durationInMilliseconds;

        /// <summary>
        /// Every argument is optional; any text left out defaults to an empty string, and the
        /// duration defaults to 2150 ms.
        /// </summary>
        public Notification(string title = "", string message = "", string footer = "",float durationInMilliseconds = 2150f)
        {
            this.title = title;
            this.message = message;
            this.footer = footer;
            this.durationInMilliseconds = durationInMilliseconds;
        }

        public string Title { get { return title; } }
        public string Message { get { return message; } }
        public string Footer { get { return footer; } }
        public float DurationInMilliseconds { get { return durationInMilliseconds; } }
    }
}
