// Stand-in for Unibill's copy of MiniJSON (Unibill.Impl.MiniJSON) over the shared reader.
using System.Collections;
using System.Collections.Generic;

namespace Unibill.Impl
{
	public static class MiniJSON
	{
		/// <summary>
		/// Objects as Hashtable, arrays as ArrayList, numbers as double; null for text that isn't
		/// JSON.
		/// </summary>
		public static object jsonDecode(string json)
		{
			return Convert(MiniJsonReader.Parse(json));
		}

		static object Convert(object value)
		{
			Dictionary<string, object> obj = value as Dictionary<string, object>;
			if (obj != null)
			{
				Hashtable table = new Hashtable();
				foreach (KeyValuePair<string, object> pair in obj)
					table[pair.Key] = Convert(pair.Value);
				return table;
			}
			List<object> list = value as List<object>;
			if (list != null)
			{
				ArrayList array = new ArrayList();
				foreach (object item in list)
					array.Add(Convert(item));
				return array;
			}
			if (value is long)
				return (double)(long)value;
			return value;
		}
	}
}
