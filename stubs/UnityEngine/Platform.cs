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
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10,
		Portuguese = 28,
		Spanish = 34
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// Always English in this stub, while Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;

		public static string persistentDataPath
		{
			get { return Folder("files"); }
		}

		public static string temporaryCachePath
		{
			get { return Folder("cache"); }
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

		private static string Folder(string name)
		{
			string path = Path.Combine(Player.DataPath, name);
			Directory.CreateDirectory(path);
			return path;
		}
	}

	public enum DeviceType
	{
		Handheld = 1
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; } = "Stand-in Phone";

		public static string operatingSystem { get; } = "Android OS 14 / API-34";

		public static DeviceType deviceType { get; } = DeviceType.Handheld;
	}

	public static class Screen
	{
		public static int width { get; } = 1080;

		public static int height { get; } = 1920;

		public static float dpi { get; } = 420f;
	}

	public enum KeyCode
	{
		Escape = 27,
		Menu = 319
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended = 3
	}

	public struct Touch
	{
		public TouchPhase phase { get; }

		public float deltaTime { get; }

		public Vector2 deltaPosition { get; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled
		{
			// The value is ignored here and touches below is always empty, while Unity switches
			// multi-touch and lists the fingers on the screen.
			set { }
		}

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
		ScrollWheel = 6
	}

	public sealed class Event
	{
		/// <summary>
		/// Always null in this stub, while Unity gives the event being handled during OnGUI.
		/// </summary>
		public static Event current { get; }

		public EventType type { get; }

		public Vector2 delta { get; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(LogType.Log, message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message == null ? "Null" : message.ToString());
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
		}

		private static void Write(LogType type, string message)
		{
			Console.WriteLine(type == LogType.Log ? message : "[" + type + "] " + message);
		}
	}
}
