// 替身: SimpleJson (第三方 JSON 库, 这里拿不到)。
// 只有脚本用到的: SimpleJson.DeserializeObject<JsonObject/JsonArray>, JsonObject 与它的 Get* 取值, JsonArray, ToString() 写出 JSON。
// 解析与写出交给 System.Text.Json; 整数读成 long, 小数读成 double。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    public static class SimpleJson
    {
        //T 为 JsonObject 或 JsonArray
        public static T DeserializeObject<T>(string json)
        {
            // Invalid text throws System.Text.Json's JsonException here, where the library throws
            // a SerializationException.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                // The parsed value is only cast, so T must match what the text holds: JsonObject,
                // JsonArray, string, long, double or bool. The library can also map JSON onto
                // other classes through its serializer.
                return (T)Read(doc.RootElement);
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = Read(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        array.Add(Read(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        internal static string Write(object value)
        {
            //中文原样写出, 引号 反斜杠 控制字符照常转义
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, options))
                {
                    Write(w, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            if (value == null)
            {
                w.WriteNullValue();
            }
            else if (value is string s)
            {
                w.WriteStringValue(s);
            }
            else if (value is bool b)
            {
                w.WriteBooleanValue(b);
            }
            else if (value is IDictionary<string, object> dic)
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in dic)
                {
                    w.WritePropertyName(kv.Key);
                    Write(w, kv.Value);
                }
                w.WriteEndObject();
            }
            else if (value is IEnumerable list)
            {
                w.WriteStartArray();
                foreach (object item in list)
                {
                    Write(w, item);
                }
                w.WriteEndArray();
            }
            else if (value is float f)
            {
                w.WriteNumberValue(f);
            }
            else if (value is double d)
            {
                w.WriteNumberValue(d);
            }
            else
            {
                w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
        }
    }

    public class JsonObject : IDictionary<string, object>
    {
        private Dictionary<string, object> members = new Dictionary<string, object>();

        public object this[string key]
        {
            get { return members[key]; }
            set { members[key] = value; }
        }

        public ICollection<string> Keys { get { return members.Keys; } }
        public ICollection<object> Values { get { return members.Values; } }
        public int Count { get { return members.Count; } }
        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value) { members.Add(key, value); }
        public bool ContainsKey(string key) { return members.ContainsKey(key); }
        public bool Remove(string key) { return members.Remove(key); }
        public bool TryGetValue(string key, out object value) { return members.TryGetValue(key, out value); }
        public void Clear() { members.Clear(); }

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) { members.Add(item.Key, item.Value); }
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)members).Contains(item); }
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { ((ICollection<KeyValuePair<string, object>>)members).CopyTo(array, arrayIndex); }
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)members).Remove(item); }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return members.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return members.GetEnumerator(); }

        //没有这个键时为 null
        private object Get(string key)
        {
            object value;
            members.TryGetValue(key, out value);
            return value;
        }

        //没有的键返回 0; 字符串里的数字照样读出
        public int GetInt(string key)
        {
            object value = Get(key);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public long GetLong(string key)
        {
            object value = Get(key);
            return value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public float GetFloat(string key)
        {
            object value = Get(key);
            return value == null ? 0 : Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        //没有的键返回 null
        public string GetString(string key)
        {
            object value = Get(key);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public JsonArray GetJsonArray(string key)
        {
            return Get(key) as JsonArray;
        }

        public JsonObject GetJsonObject(string key)
        {
            return Get(key) as JsonObject;
        }

        public override string ToString()
        {
            return SimpleJson.Write(this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return SimpleJson.Write(this);
        }
    }
}
