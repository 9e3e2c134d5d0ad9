using Brametor.Common.AppLocalization;
using Brametor.Common.PushNotifications.API;
using UnityEngine;

namespace Brametor.Common.PushNotifications.Impl.OneSignalPush
{
	public abstract class OneSignalRemoteNotificationManager : IRemoteNotificationManager
	{
		private readonly ISystemLanguageProvider languageProvider;

		protected abstract string AppId { get; }

		protected OneSignalRemoteNotificationManager(ISystemLanguageProvider languageProvider)
		{
			this.languageProvider = languageProvider;
		}

		protected virtual string GoogleProjectNumber
		{
			get { return null; }
		}

		protected virtual void HandleNotificationOpened(OSNotificationOpenedResult result)
		{
			// NOTE: Do nothing.
		}

		public void Start()
		{
			try
			{
				OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.INFO, OneSignal.LOG_LEVEL.NONE);
				var notificationSettings = new System.Collections.Generic.Dictionary<string, bool> { { "kOSSettingsAutoPrompt", false } };
				OneSignal.StartInit(AppId, GoogleProjectNumber)
					.Settings(notificationSettings)
					.HandleNotificationOpened(HandleNotificationOpened)
					.EndInit();

				OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
			}
		}

		public void SetSubscription(bool value)
		{
			try
			{
				OneSignal.SetSubscription(value);
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
			}
		}

		public void RegisterForRemoteNotifications()
		{
			try
			{
				OneSignal.RegisterForPushNotifications();
				SendBasicTags();
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
			}
		}

		public void SendTag(string tagName, string tagValue)
		{
			try
			{
				OneSignal.SendTag(tagName, tagValue);
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
			}
		}

		private void SendBasicTags()
		{
			SendTag("language", GetUserLanguage());
			SendTag("platform", GetUserPlatform());
			SendTag("device", GetUserDevice());
		}

		private string GetUserLanguage()
		{
			switch (languageProvider.CurrentSystemLanguage)
			{
				case SystemLanguage.Portuguese:
					return "pt";
				case SystemLanguage.Spanish:
					return "es";
				default:
					return "en";
			}
		}

		private string GetUserPlatform()
		{
#if UNITY_ANDROID
			return "android";
#elif UNITY_EDITOR
			return "editor";
#else
			return "ios";
#endif
		}

		private string GetUserDevice()
		{
			var device = SystemInfo.deviceModel ?? string.Empty;

			// NOTE: This is for iPads.
			if (device.Contains("iPad"))
				device = "iPad";
			
			// NOTE: This is for iPhones.
			else if (device.Contains("iPhone"))
				device = "iPhone";
			
			return device;
		}
	}
}
