// Stand-in for Unity's PlayerPrefs: keys and values kept in a JSON file under the device's data folder
// (Player.DataPath), written on every change so they outlive the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

		private static string FilePath
		{
			get { return Path.Combine(Player.DataPath, "PlayerPrefs.json"); }
		}

		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		private static void Set<T>(string key, T value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
			// Each change is written to the file at once in this stub; Unity keeps changes in
			// memory and writes them on Save or when the application quits.
			Save();
		}
	}

	public sealed class PlayerPrefsException : Exception
	{
	}
}
