// Stand-in for the MiniJSON parser that the Facebook SDK (Facebook.MiniJSON.Json) and Unibill
// (Unibill.Impl.MiniJSON) each carry a copy of: one reader shared by both. It gives objects as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, other numbers as
// double, and strings, bools and null; text that isn't JSON gives null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal sealed class MiniJsonReader
{
	readonly string json;
	int pos;

	MiniJsonReader(string json)
	{
		this.json = json;
	}

	public static object Parse(string json)
	{
		if (json == null)
			return null;
		try
		{
			MiniJsonReader reader = new MiniJsonReader(json);
			object value = reader.ReadValue();
			reader.SkipSpace();
			return reader.pos == json.Length ? value : null;
		}
		catch (FormatException)
		{
			return null;
		}
	}

	void SkipSpace()
	{
		while (pos < json.Length && char.IsWhiteSpace(json[pos]))
			pos++;
	}

	char Next()
	{
		SkipSpace();
		if (pos >= json.Length)
			throw new FormatException();
		return json[pos];
	}

	void Expect(char c)
	{
		if (Next() != c)
			throw new FormatException();
		pos++;
	}

	object ReadValue()
	{
		char c = Next();
		if (c == '{')
		{
			pos++;
			Dictionary<string, object> obj = new Dictionary<string, object>();
			if (Next() == '}')
			{
				pos++;
				return obj;
			}
			while (true)
			{
				if (Next() != '"')
					throw new FormatException();
				string key = ReadString();
				Expect(':');
				obj[key] = ReadValue();
				c = Next();
				pos++;
				if (c == '}')
					return obj;
				if (c != ',')
					throw new FormatException();
			}
		}
		if (c == '[')
		{
			pos++;
			List<object> list = new List<object>();
			if (Next() == ']')
			{
				pos++;
				return list;
			}
			while (true)
			{
				list.Add(ReadValue());
				c = Next();
				pos++;
				if (c == ']')
					return list;
				if (c != ',')
					throw new FormatException();
			}
		}
		if (c == '"')
			return ReadString();
		if (ReadWord("true"))
			return true;
		if (ReadWord("false"))
			return false;
		if (ReadWord("null"))
			return null;
		return ReadNumber();
	}

	bool ReadWord(string word)
	{
		if (string.CompareOrdinal(json, pos, word, 0, word.Length) != 0)
			return false;
		pos += word.Length;
		return true;
	}

	string ReadString()
	{
		pos++;
		StringBuilder sb = new StringBuilder();
		while (true)
		{
			if (pos >= json.Length)
				throw new FormatException();
			char c = json[pos++];
			if (c == '"')
				return sb.ToString();
			if (c != '\\')
			{
				sb.Append(c);
				continue;
			}
			if (pos >= json.Length)
				throw new FormatException();
			c = json[pos++];
			switch (c)
			{
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u':
					if (pos + 4 > json.Length)
						throw new FormatException();
					sb.Append((char)int.Parse(json.Substring(pos, 4), NumberStyles.HexNumber));
					pos += 4;
					break;
				default: sb.Append(c); break;
			}
		}
	}

	object ReadNumber()
	{
		int start = pos;
		while (pos < json.Length && "+-0123456789.eE".IndexOf(json[pos]) >= 0)
			pos++;
		string number = json.Substring(start, pos - start);
		long whole;
		if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
			return whole;
		return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
	}
}
