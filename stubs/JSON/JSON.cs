// Stand-in for the JSON parser that the company library vendored as Brametor.Common.Vendor.JSON (JSON.JsonDecode and
// JSON.JsonEncode), which the first commit calls but does not hold. Whole numbers decode as int, because the first
// commit's `(int?)` casts of settings values are unboxing casts that need a boxed int.
using System;
using System.Collections;
using System.Globalization;
using System.Text.Json;

namespace Brametor.Common.Vendor.JSON
{
    /// <summary>
    /// JSON text to and from plain objects: an object is a Hashtable, an array an ArrayList, a whole
    /// number a boxed int (a long when it is too big for int), a fraction a double, and strings,
    /// booleans and null as they are. Bad text decodes to null. The parsing is System.Text.Json's.
    /// </summary>
    public static class JSON
    {
        public static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string JsonEncode(object json)
        {
            return JsonSerializer.Serialize(ToSerializable(json));
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (JsonProperty property in element.EnumerateObject())
                        table[property.Name] = ToObject(property.Value);
                    return table;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (element.TryGetInt32(out i))
                        return i;
                    if (element.TryGetInt64(out l))
                        return l;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static object ToSerializable(object value)
        {
            if (value is IDictionary)
            {
                var dictionary = new System.Collections.Generic.Dictionary<string, object>();
                foreach (DictionaryEntry entry in (IDictionary)value)
                    dictionary[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ToSerializable(entry.Value);
                return dictionary;
            }
            if (value is IList)
            {
                var list = new System.Collections.Generic.List<object>();
                foreach (object item in (IList)value)
                    list.Add(ToSerializable(item));
                return list;
            }
            if (value is Enum)
                return Convert.ToInt32(value);
            return value;
        }
    }
}
