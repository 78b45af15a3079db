using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

/// <summary>
/// A read-only view of one JSON value, over what MiniJSON's Json.Deserialize gives:
/// Dictionary&lt;string, object&gt; for an object, List&lt;object&gt; for an array, and string,
/// long, double or bool for the rest.
/// A missing key and a key whose value is JSON null both give a null node, so a field read without
/// a presence check fails on the null node; HasField tells whether a field has a value.
/// </summary>
public class JsonNode : IEnumerable<JsonNode> {

    private readonly object value;

    /// <summary>
    /// Wraps a plain value: a dictionary, a list, a string, a number, a bool, or the
    /// DictionaryEntry that enumerating an object gives.
    /// </summary>
    public JsonNode(object value) {
        this.value = value;
    }

    /// <summary>
    /// Null for null, blank or "null" text; malformed text throws (a JsonException).
    /// </summary>
    public static JsonNode Parse(string text) {
        if (string.IsNullOrWhiteSpace(text)) {
            return null;
        }
        object parsed = Json.Deserialize(text);
        return parsed == null ? null : new JsonNode(parsed);
    }

    /// <summary>
    /// The field's value, or null when the field is missing or null. Throws when this node is not
    /// an object.
    /// </summary>
    public JsonNode this[string key] {
        get {
            object field;
            if (AsObject().TryGetValue(key, out field) && field != null) {
                return new JsonNode(field);
            }
            return null;
        }
    }

    /// <summary>
    /// The element at index, or null when it is JSON null. Throws when this node is not an array
    /// or the index is out of range.
    /// </summary>
    public JsonNode this[int index] {
        get {
            object element = AsArray()[index];
            return element == null ? null : new JsonNode(element);
        }
    }

    /// <summary>
    /// True when this node is an object that has the field with a non-null value.
    /// </summary>
    public bool HasField(string key) {
        IDictionary<string, object> dict = value as IDictionary<string, object>;
        object field;
        return dict != null && dict.TryGetValue(key, out field) && field != null;
    }

    /// <summary>
    /// The number of elements of an array or of fields of an object; throws for other values.
    /// </summary>
    public int Count {
        get {
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null) {
                return dict.Count;
            }
            return AsArray().Count;
        }
    }

    /// <summary>
    /// The value as T. A value that already is a T is given as it is; otherwise it is converted
    /// with the invariant culture, so 1 gives "1" as a string and "12" gives 12 as an int, and a
    /// non-zero number is true as a bool. Throws when it cannot be converted.
    /// </summary>
    public T Get<T>() {
        if (value is T) {
            return (T)value;
        }
        if (typeof(T) == typeof(string) && value is bool) {
            return (T)(object)((bool)value ? "true" : "false");
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The elements of an array as nodes (null for a JSON null), or the fields of an object as
    /// nodes that hold a DictionaryEntry of the key and the plain value. Throws for other values.
    /// </summary>
    public IEnumerator<JsonNode> GetEnumerator() {
        IDictionary<string, object> dict = value as IDictionary<string, object>;
        if (dict != null) {
            return EnumerateFields(dict);
        }
        return EnumerateElements(AsArray());
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    private static IEnumerator<JsonNode> EnumerateFields(IDictionary<string, object> dict) {
        foreach (KeyValuePair<string, object> field in dict) {
            yield return new JsonNode(new DictionaryEntry(field.Key, field.Value));
        }
    }

    private static IEnumerator<JsonNode> EnumerateElements(IList list) {
        foreach (object element in list) {
            yield return element == null ? null : new JsonNode(element);
        }
    }

    private IDictionary<string, object> AsObject() {
        IDictionary<string, object> dict = value as IDictionary<string, object>;
        if (dict == null) {
            throw new InvalidOperationException("JSON value is not an object: " + Describe());
        }
        return dict;
    }

    private IList AsArray() {
        IList list = value as IList;
        if (list == null) {
            throw new InvalidOperationException("JSON value is not an array: " + Describe());
        }
        return list;
    }

    private string Describe() {
        return value == null ? "null" : value.GetType().Name;
    }
}
