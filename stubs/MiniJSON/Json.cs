// Stand-in for the MiniJSON plug-in: JSON text to and from plain objects, handed on to
// System.Text.Json. Objects become Dictionary<string, object>, arrays List<object>, and the
// values string, long (whole numbers that fit), double (other numbers), bool or null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// The value of the JSON text; null for null text. Malformed text throws a JsonException
        /// (the callers catch it).
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// JSON text of a value: dictionaries as objects (keys by ToString), other collections as
        /// arrays; strings, bools and numbers as such (enums as their numbers), null as null, and
        /// anything else as the string of its ToString.
        /// </summary>
        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                using (var writer = new Utf8JsonWriter(stream, options))
                {
                    Write(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Write(Utf8JsonWriter w, object value)
        {
            if (value == null) { w.WriteNullValue(); return; }
            if (value is string) { w.WriteStringValue((string)value); return; }
            if (value is bool) { w.WriteBooleanValue((bool)value); return; }
            if (value is float) { w.WriteNumberValue((float)value); return; }
            if (value is double) { w.WriteNumberValue((double)value); return; }
            if (value is int || value is long || value is short || value is byte || value is sbyte
                || value is ushort || value is uint || value is Enum)
            {
                w.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return;
            }
            var dict = value as IDictionary;
            if (dict != null)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in dict)
                {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
                return;
            }
            var list = value as IEnumerable;
            if (list != null)
            {
                w.WriteStartArray();
                foreach (object item in list) Write(w, item);
                w.WriteEndArray();
                return;
            }
            w.WriteStringValue(value.ToString());
        }
    }
}
