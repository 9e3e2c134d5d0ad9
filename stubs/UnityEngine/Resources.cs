// Stand-in for Unity's Resources folder, TextAsset and JsonUtility. Resources.Load reads the game's src/Resources
// files, which the build copies beside the program; JsonUtility follows Unity's rules: the public fields of
// [Serializable] classes, arrays of them, no properties, missing keys keep their defaults.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public static class Resources
	{
		/// <summary>Where the Resources files are; by default the Resources folder beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(Root, path.Replace('\\', '/'));
			string directory = Path.GetDirectoryName(full);
			if (!Directory.Exists(directory) || systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(directory, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full))
				{
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
				}
			}
			return null;
		}
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = MakeOptions();

		private static JsonSerializerOptions MakeOptions()
		{
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object)
				{
					return;
				}
				for (int i = info.Properties.Count - 1; i >= 0; i--)
				{
					if (!(info.Properties[i].AttributeProvider is FieldInfo))
					{
						info.Properties.RemoveAt(i);
					}
				}
			});
			return new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return default(T);
			}
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}

		public static string ToJson(object obj)
		{
			return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), options);
		}
	}
}
