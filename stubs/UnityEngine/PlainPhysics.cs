// Stand-in for the Unity engine: colliders, rigidbodies, constant forces and layers. They hold what
// is set; there is no physics: nothing moves by force.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public sealed class Rigidbody : Component
	{
	}

	public sealed class ConstantForce : Behaviour
	{
	}

	public struct LayerMask
	{
		// Unity's built-in layers; any other name gets the next free user layer from 8 up.
		private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 }
		};
		private static int s_NextLayer = 8;

		private int m_Mask;

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			lock (s_Layers)
			{
				int layer;
				if (!s_Layers.TryGetValue(layerName, out layer))
				{
					if (s_NextLayer > 31)
					{
						return -1;
					}
					layer = s_NextLayer++;
					s_Layers[layerName] = layer;
				}
				return layer;
			}
		}
	}
}
