// Stand-in for NGUITools and NGUI's Localization: AddChild clones a prefab under a parent, Destroy removes an
// object at once from its parent and destroys it, and Localization reads NGUI's "Localization" table (a CSV
// TextAsset in src/Resources: KEY,English) and answers the key itself when it has no text for it.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent != null ? parent.transform : null);
		go.name = prefab.name;
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		if (obj is GameObject go)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}
}

public static class Localization
{
	private static Dictionary<string, string> texts;
	private static string currentLanguage = "English";

	public static string language
	{
		set
		{
			currentLanguage = value;
			texts = null;
		}
	}

	public static string Get(string key, bool warnIfMissing = true)
	{
		if (texts == null)
		{
			texts = Load(currentLanguage);
		}
		string text;
		if (texts.TryGetValue(key, out text))
		{
			return text;
		}
		if (warnIfMissing)
		{
			Debug.LogWarning("Localization key not found: '" + key + "' for language " + currentLanguage);
		}
		return key;
	}

	public static string Format(string key, params object[] parameters)
	{
		return string.Format(Get(key), parameters);
	}

	private static Dictionary<string, string> Load(string language)
	{
		var result = new Dictionary<string, string>();
		var table = Resources.Load<TextAsset>("Localization");
		if (table == null)
		{
			return result;
		}
		List<List<string>> rows = ReadCsv(table.text);
		int column = rows.Count > 0 ? rows[0].IndexOf(language) : -1;
		for (int i = 1; i < rows.Count && column > 0; i++)
		{
			if (rows[i].Count > column && rows[i][0].Length > 0)
			{
				result[rows[i][0]] = rows[i][column].Replace("\\n", "\n");
			}
		}
		return result;
	}

	private static List<List<string>> ReadCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Clear();
			}
			else if (c == '\n')
			{
				row.Add(field.ToString().TrimEnd('\r'));
				field.Clear();
				rows.Add(row);
				row = new List<string>();
			}
			else
			{
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
