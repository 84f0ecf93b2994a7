// Stand-in for the Facebook SDK's namespace Facebook: its callback delegates, HttpMethod, and the
// SDK's copy of MiniJSON (Facebook.MiniJSON.Json) over the shared reader.
namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET,
		POST,
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as
		/// long or double; null for text that isn't JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			return MiniJsonReader.Parse(json);
		}
	}
}
