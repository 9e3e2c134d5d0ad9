// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) on a plain Android phone: the calls the
// game makes get the answers such a phone gives (its activity, package manager, package info of installed apps,
// default locale, display rotation and configuration), and the sound switches of the ad networks' Java SDKs do
// nothing; anything else, or an app that is not installed, throws as the Java side would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The package name of this app on the stand-in phone.</summary>
		public static string PackageName = "com.example.crossword";

		/// <summary>The versionName of this app on the stand-in phone.</summary>
		public static string VersionName = "1.0";

		private readonly string javaClass;
		private readonly Dictionary<string, object> fields;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaClass = className;
			fields = new Dictionary<string, object>();
		}

		private AndroidJavaObject(string className, Dictionary<string, object> fields)
		{
			javaClass = className;
			this.fields = fields;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Answer(javaClass + "." + methodName, args);
		}

		public void Call(string methodName, params object[] args)
		{
			Answer(javaClass + "." + methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Answer(javaClass + "." + methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Answer(javaClass + "." + methodName, args);
		}

		public T Get<T>(string fieldName)
		{
			return (T)Field(fieldName);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)Field(fieldName);
		}

		private object Field(string fieldName)
		{
			if (javaClass == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return new AndroidJavaObject("android.app.Activity");
			}
			if (fields.TryGetValue(fieldName, out object value))
			{
				return value;
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + javaClass + "." + fieldName);
		}

		private static object Answer(string method, object[] args)
		{
			switch (method)
			{
				case "android.app.Activity.getPackageName":
					return PackageName;
				case "android.app.Activity.getPackageManager":
					return new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.content.pm.PackageManager.getPackageInfo":
					if ((string)args[0] != PackageName)
					{
						throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + args[0]);
					}
					return new AndroidJavaObject("android.content.pm.PackageInfo", new Dictionary<string, object> { { "versionName", VersionName } });
				case "android.app.Activity.getSystemService":
					return new AndroidJavaObject("android.view.WindowManager");
				case "android.view.WindowManager.getDefaultDisplay":
					return new AndroidJavaObject("android.view.Display");
				case "android.view.Display.getRotation":
					return 0;
				case "android.app.Activity.getResources":
					return new AndroidJavaObject("android.content.res.Resources");
				case "android.content.res.Resources.getConfiguration":
					return new AndroidJavaObject("android.content.res.Configuration", new Dictionary<string, object> { { "orientation", 1 } });
				case "java.util.Locale.getDefault":
					return new AndroidJavaObject("java.util.Locale");
				case "java.util.Locale.getLanguage":
					return "en";
				case "java.util.Locale.getCountry":
					return "US";
				case "com.google.android.gms.ads.MobileAds.setAppMuted":
				case "com.vungle.publisher.VunglePub.setSoundEnabled":
					return null;
				case "com.vungle.publisher.VunglePub.getInstance":
				case "com.vungle.publisher.VunglePub.getGlobalAdConfig":
					return new AndroidJavaObject("com.vungle.publisher.VunglePub");
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
