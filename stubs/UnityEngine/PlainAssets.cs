// Stand-in for the Unity engine: AssetBundle. No bundle holds anything here: every load gives null.
using System;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }

		public bool Contains(string name)
		{
			return false;
		}

		public Object Load(string name)
		{
			return null;
		}

		public Object Load(string name, Type type)
		{
			return null;
		}

		public Object[] LoadAll()
		{
			return new Object[0];
		}

		public Object[] LoadAll(Type type)
		{
			return new Object[0];
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			Destroy(this);
		}
	}
}
