// Stand-in for the Unity engine: AssetBundle. No bundle holds anything here: every load gives null.

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		public Object Load(string name)
		{
			return null;
		}
	}
}
