using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CustomDataTypes
{
    /// <summary>
    /// A JSON object: named fields holding strings, numbers, booleans, nested objects and arrays.
    /// serialized gives the text form; setting it parses the text and replaces the fields (text that
    /// is not a JSON object leaves no fields).
    /// </summary>
    public class JSON
    {
        public Dictionary<string, object> fields = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object value;
                return fields.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                fields[key] = value;
            }
        }

        public string serialized
        {
            get
            {
                return JsonSerializer.Serialize(this, options);
            }
            set
            {
                fields = new Dictionary<string, object>();
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                try
                {
                    JSON parsed = JsonSerializer.Deserialize<JSON>(value, options);
                    if (parsed != null)
                    {
                        fields = parsed.fields;
                    }
                }
                catch (JsonException)
                {
                }
            }
        }

        /// <summary>
        /// The field as text; empty when it is missing or null.
        /// </summary>
        public string ToString(string key)
        {
            object value = this[key];
            if (value == null)
            {
                return string.Empty;
            }
            if (value is string)
            {
                return (string)value;
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is IConvertible)
            {
                return ((IConvertible)value).ToString(CultureInfo.InvariantCulture);
            }
            return JsonSerializer.Serialize(value, options);
        }

        public int ToInt(string key)
        {
            return (int)ToNumber(this[key]);
        }

        public bool ToBoolean(string key)
        {
            object value = this[key];
            if (value is bool)
            {
                return (bool)value;
            }
            if (value is string)
            {
                string s = (string)value;
                return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
            return ToNumber(value) != 0.0;
        }

        /// <summary>
        /// The nested object; an empty one when the field is missing or not an object.
        /// </summary>
        public JSON ToJSON(string key)
        {
            JSON value = this[key] as JSON;
            return value != null ? value : new JSON();
        }

        /// <summary>
        /// The array field's items of type T (others are default); empty when the field is missing.
        /// </summary>
        public T[] ToArray<T>(string key)
        {
            IList list = this[key] as IList;
            if (list == null)
            {
                return new T[0];
            }
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                result[i] = list[i] is T ? (T)list[i] : default(T);
            }
            return result;
        }

        /// <summary>
        /// Copies the fields of other into this one; a field already here is replaced only when
        /// overwrite is set.
        /// </summary>
        public void Merge(JSON other, bool overwrite)
        {
            if (other == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> field in other.fields)
            {
                if (overwrite || !fields.ContainsKey(field.Key))
                {
                    fields[field.Key] = field.Value;
                }
            }
        }

        private static double ToNumber(object value)
        {
            if (value == null)
            {
                return 0.0;
            }
            if (value is bool)
            {
                return (bool)value ? 1.0 : 0.0;
            }
            if (value is string)
            {
                double d;
                return double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
            if (value is IConvertible)
            {
                return ((IConvertible)value).ToDouble(CultureInfo.InvariantCulture);
            }
            return 0.0;
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new Converter() }
        };

        /// <summary>
        /// Reads and writes JSON objects for System.Text.Json: objects as JSON, arrays as object[],
        /// whole numbers as long, other numbers as double.
        /// </summary>
        private class Converter : JsonConverter<JSON>
        {
            public override JSON Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return ToValue(JsonElement.ParseValue(ref reader)) as JSON;
            }

            public override void Write(Utf8JsonWriter writer, JSON value, JsonSerializerOptions options)
            {
                JsonSerializer.Serialize(writer, value.fields, options);
            }
        }

        private static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
            case JsonValueKind.Object:
                JSON json = new JSON();
                foreach (JsonProperty field in element.EnumerateObject())
                {
                    json.fields[field.Name] = ToValue(field.Value);
                }
                return json;
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(ToValue).ToArray();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long l;
                return element.TryGetInt64(out l) ? (object)l : element.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            default:
                return null;
            }
        }
    }
}
