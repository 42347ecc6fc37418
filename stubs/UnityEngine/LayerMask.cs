// Stand-in for the Unity engine: a 32-bit mask of layers, and the table of layer names (game layers are numbered on first use).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly object s_lock = new object();
		private static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
		};
		private static int s_nextLayer = 8;

		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>
		/// The layer number of a name. Unity's built-in layers keep their numbers; any other name is given
		/// the next free layer from 8 upward the first time it is asked for (a game's project settings would
		/// have defined it). Null or empty names, or names past the 32 layers, give -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			lock (s_lock)
			{
				int layer;
				if (s_layers.TryGetValue(layerName, out layer))
					return layer;
				if (s_nextLayer > 31)
					return -1;
				layer = s_nextLayer++;
				s_layers[layerName] = layer;
				return layer;
			}
		}

		/// <summary>The mask with the bits of the named layers set; names that give no layer (-1) are skipped.</summary>
		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null)
				return 0;
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
