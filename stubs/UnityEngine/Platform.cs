// Stand-in for the device side of Unity: Time (the player loop's clock), Application (an Android phone whose
// OpenURL and Quit print what they were asked), SystemInfo, Screen, Input (keys pressed through the player), Debug
// (printing to the console) and their enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time
		{
			get { return Player.time; }
		}

		public static float deltaTime
		{
			get { return Player.deltaTime; }
		}

		public static float unscaledTime
		{
			get { return Player.unscaledTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return Player.unscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return Player.unscaledTime; }
		}

		public static int frameCount
		{
			get { return Player.frameCount; }
		}

		public static float timeScale
		{
			get { return Player.timeScale; }
			set { Player.timeScale = value; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Portuguese = 28,
		Spanish = 34,
		Unknown = 42
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Every Debug message, as in Unity; the tests listen here.</summary>
		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static string persistentDataPath
		{
			get { return Folder("files"); }
		}

		public static string temporaryCachePath
		{
			get { return Folder("cache"); }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
			OpenedURLs.Add(url);
		}

		/// <summary>The URLs opened so far, in order (the stand-in's record of the browser, store and e-mail apps).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			Player.QuitRequested = true;
		}

		internal static void Log(string message, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(message, stackTrace, type);
		}

		private static string Folder(string name)
		{
			string path = Path.Combine(Player.DataPath, name);
			Directory.CreateDirectory(path);
			return path;
		}
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Phone";

		public static string operatingSystem { get; set; } = "Android OS 14 / API-34";

		public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;

		public static int height { get; set; } = 1920;

		public static float dpi { get; set; } = 420f;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }

		public float deltaTime { get; set; }

		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Player.keysDown.Contains(key);
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		ScrollWheel = 6
	}

	public sealed class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }

		public Vector2 delta { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(LogType.Log, message == null ? "Null" : message.ToString(), null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message == null ? "Null" : message.ToString(), null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message == null ? "Null" : message.ToString(), null);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, exception.StackTrace);
		}

		private static void Write(LogType type, string message, string stackTrace)
		{
			Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message);
			Application.Log(message, stackTrace, type);
		}
	}
}
