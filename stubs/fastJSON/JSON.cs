// Replacement for the fastJSON variant the scripts use: JSON.Instance.Parse / ToJSON and
// JsonObject.GetValue<T>(path[, default]) with "a/b" paths. System.Text.Json does the parsing and
// writing; numbers come back as int (or double), objects as JsonObject, arrays as IList.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace fastJSON
{
    public class JsonObject : Dictionary<string, object>
    {
        public T GetValue<T>(string path) { return GetValue(path, default(T)); }

        /// <summary>The value at the "a/b" path as T, or defaultValue when a key is missing.</summary>
        public T GetValue<T>(string path, T defaultValue)
        {
            object current = this;
            foreach (var key in path.Split('/'))
            {
                if (!(current is JsonObject o) || !o.TryGetValue(key, out current)) return defaultValue;
            }
            if (current == null) return defaultValue;
            if (current is T t) return t;
            return (T)Convert.ChangeType(current, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class JSON
    {
        public static readonly JSON Instance = new JSON();

        public object Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json))
                return From(doc.RootElement);
        }

        static object From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JsonObject();
                    foreach (var p in e.EnumerateObject()) o[p.Name] = From(p.Value);
                    return o;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray()) list.Add(From(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out var i) ? i : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public string ToJSON(object o)
        {
            return JsonSerializer.Serialize(o, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }
    }
}
