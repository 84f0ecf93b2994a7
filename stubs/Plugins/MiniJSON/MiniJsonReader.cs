// Stand-in for the MiniJSON parser that the Facebook SDK (Facebook.MiniJSON.Json) and Unibill
// (Unibill.Impl.MiniJSON) each carry a copy of: one reader over System.Text.Json shared by both. It
// gives objects as Dictionary<string, object>, arrays as List<object>, whole numbers as long, other
// numbers as double, and strings, bools and null; text that isn't JSON gives null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

internal static class MiniJsonReader
{
	public static object Parse(string json)
	{
		if (json == null)
			return null;
		try
		{
			return Convert(JsonDocument.Parse(json).RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JsonElement value)
	{
		switch (value.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> obj = new Dictionary<string, object>();
				foreach (JsonProperty field in value.EnumerateObject())
					obj[field.Name] = Convert(field.Value);
				return obj;
			case JsonValueKind.Array:
				return value.EnumerateArray().Select(Convert).ToList();
			case JsonValueKind.String:
				return value.GetString();
			case JsonValueKind.Number:
				long whole;
				return value.TryGetInt64(out whole) ? (object)whole : value.GetDouble();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return value.GetBoolean();
			default:
				return null;
		}
	}
}
