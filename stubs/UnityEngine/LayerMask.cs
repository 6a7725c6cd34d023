// Stand-in for the Unity engine: layer names. "Default" is 0; other names get layers from 8 up, stable for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		static int next = 8;

		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = next++;
			return layer;
		}
	}
}
