using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
                StringBuilder sb = new StringBuilder();
                WriteValue(sb, this);
                return sb.ToString();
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
                    int pos = 0;
                    JSON parsed = ReadValue(value, ref pos) as JSON;
                    if (parsed != null)
                    {
                        fields = parsed.fields;
                    }
                }
                catch (FormatException)
                {
                    fields = new Dictionary<string, object>();
                }
            }
        }

        public override string ToString()
        {
            return serialized;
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
            StringBuilder sb = new StringBuilder();
            WriteValue(sb, value);
            return sb.ToString();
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

        private static void WriteValue(StringBuilder sb, object value)
        {
            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is JSON)
            {
                sb.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> field in ((JSON)value).fields)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    WriteString(sb, field.Key);
                    sb.Append(':');
                    WriteValue(sb, field.Value);
                }
                sb.Append('}');
            }
            else if (value is string)
            {
                WriteString(sb, (string)value);
            }
            else if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is Enum)
            {
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (value is float)
            {
                sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is double)
            {
                sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is IList)
            {
                sb.Append('[');
                IList list = (IList)value;
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    WriteValue(sb, list[i]);
                }
                sb.Append(']');
            }
            else if (value is IConvertible)
            {
                sb.Append(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                WriteString(sb, value.ToString());
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ')
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
                }
            }
            sb.Append('"');
        }

        private static void SkipSpace(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
        }

        private static void Expect(string text, ref int pos, char c)
        {
            SkipSpace(text, ref pos);
            if (pos >= text.Length || text[pos] != c)
            {
                throw new FormatException("JSON: '" + c + "' expected at " + pos);
            }
            pos++;
        }

        private static object ReadValue(string text, ref int pos)
        {
            SkipSpace(text, ref pos);
            if (pos >= text.Length)
            {
                throw new FormatException("JSON: unexpected end");
            }
            char c = text[pos];
            if (c == '{')
            {
                pos++;
                JSON json = new JSON();
                SkipSpace(text, ref pos);
                if (pos < text.Length && text[pos] == '}')
                {
                    pos++;
                    return json;
                }
                while (true)
                {
                    SkipSpace(text, ref pos);
                    string key = ReadString(text, ref pos);
                    Expect(text, ref pos, ':');
                    json.fields[key] = ReadValue(text, ref pos);
                    SkipSpace(text, ref pos);
                    if (pos < text.Length && text[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(text, ref pos, '}');
                    return json;
                }
            }
            if (c == '[')
            {
                pos++;
                List<object> list = new List<object>();
                SkipSpace(text, ref pos);
                if (pos < text.Length && text[pos] == ']')
                {
                    pos++;
                    return list.ToArray();
                }
                while (true)
                {
                    list.Add(ReadValue(text, ref pos));
                    SkipSpace(text, ref pos);
                    if (pos < text.Length && text[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(text, ref pos, ']');
                    return list.ToArray();
                }
            }
            if (c == '"')
            {
                return ReadString(text, ref pos);
            }
            if (string.CompareOrdinal(text, pos, "true", 0, 4) == 0)
            {
                pos += 4;
                return true;
            }
            if (string.CompareOrdinal(text, pos, "false", 0, 5) == 0)
            {
                pos += 5;
                return false;
            }
            if (string.CompareOrdinal(text, pos, "null", 0, 4) == 0)
            {
                pos += 4;
                return null;
            }
            int start = pos;
            while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
            {
                pos++;
            }
            string number = text.Substring(start, pos - start);
            long l;
            if (long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            double d;
            if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            throw new FormatException("JSON: value expected at " + start);
        }

        private static string ReadString(string text, ref int pos)
        {
            Expect(text, ref pos, '"');
            StringBuilder sb = new StringBuilder();
            while (pos < text.Length)
            {
                char c = text[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= text.Length)
                {
                    break;
                }
                char e = text[pos++];
                switch (e)
                {
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'u':
                    if (pos + 4 > text.Length)
                    {
                        throw new FormatException("JSON: bad escape at " + pos);
                    }
                    sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    pos += 4;
                    break;
                default: sb.Append(e); break;
                }
            }
            throw new FormatException("JSON: unterminated string");
        }
    }
}
