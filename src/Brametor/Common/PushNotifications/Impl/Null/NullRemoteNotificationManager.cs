using Brametor.Common.PushNotifications.API;

namespace Brametor.Common.PushNotifications.Impl.Null
{
	/// <summary>
	/// Every member does nothing, so callers can make push calls without checking which manager
	/// they hold.
	/// </summary>
	public class NullRemoteNotificationManager : IRemoteNotificationManager
	{
		public void RegisterForRemoteNotifications()
		{
			// NOTE: Do nothing.
		}

        public void SendTag(string tagName, string tagValue)
        {
	        // NOTE: Do nothing.
        }

        public void SetSubscription(bool value)
        {
			// NOTE: Do nothing.
        }
	}
}
