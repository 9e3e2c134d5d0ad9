// Stand-in for the OneSignal push notification SDK (2.x Unity API, global namespace): it prints
// every call. Init chains through a builder that is never null; no notification is ever received or opened.
// OSNotificationPermission, OneSignal's enum, is already in src/.
using System;
using System.Collections.Generic;
using System.Linq;

public static class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		INFO
	}

	public enum OSInFocusDisplayOption
	{
		Notification
	}

	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public static OSInFocusDisplayOption inFocusDisplayType
	{
		set
		{
			Print("inFocusDisplayType = " + value);
		}
	}

	public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel)
	{
		Print("SetLogLevel(" + logLevel + ", " + visualLevel + ")");
	}

	public static UnityBuilder StartInit(string appId, string googleProjectNumber = null)
	{
		Print("StartInit(" + Quote(appId) + ", " + Quote(googleProjectNumber) + ")");
		return new UnityBuilder();
	}

	public static void SetSubscription(bool enable)
	{
		Print("SetSubscription(" + enable + ")");
	}

	public static void RegisterForPushNotifications()
	{
		Print("RegisterForPushNotifications()");
	}

	public static void SendTag(string tagName, string tagValue)
	{
		Print("SendTag(" + Quote(tagName) + ", " + Quote(tagValue) + ")");
	}

	private static void Print(string line)
	{
		Console.WriteLine("[OneSignal] " + line);
	}

	private static string Quote(string s)
	{
		return s == null ? "null" : "\"" + s + "\"";
	}

	public class UnityBuilder
	{
		public UnityBuilder Settings(Dictionary<string, bool> settings)
		{
			string entries = settings == null ? "null" : string.Join(", ", settings.Select(kv => kv.Key + " = " + kv.Value));
			Print("Settings(" + entries + ")");
			return this;
		}

		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
		{
			Print("HandleNotificationOpened(" + (inNotificationOpenedDelegate == null ? "null" : inNotificationOpenedDelegate.Method.Name) + ")");
			return this;
		}

		public void EndInit()
		{
			Print("EndInit()");
		}
	}
}
