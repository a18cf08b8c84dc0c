// Stand-in for Unity's engine (UnityEngine): LayerMask and the layer names of the project settings. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask m){ return m.mask; }
		public static implicit operator LayerMask(int i){ LayerMask m = new LayerMask(); m.mask = i; return m; }

		// Host API: names a user layer (0..31), as the project settings do.
		public static void Define(string name, int layer){
			if(layer < 0 || layer > 31) throw new ArgumentOutOfRangeException(nameof(layer));
			layers[name] = layer;
		}

		// Called by Engine.Reset: forgets the layers the host defined.
		internal static void Clear(){ layers.Clear(); }

		public static int NameToLayer(string layerName){
			if(layerName == null) return -1;
			int l;
			if(layers.TryGetValue(layerName, out l)) return l;
			return Array.IndexOf(builtIn, layerName);
		}

		public static string LayerToName(int layer){
			foreach(KeyValuePair<string, int> p in layers) if(p.Value == layer) return p.Key;
			return layer >= 0 && layer < builtIn.Length ? builtIn[layer] ?? "" : "";
		}

		public static int GetMask(params string[] layerNames){
			int m = 0;
			foreach(string n in layerNames){
				int l = NameToLayer(n);
				if(l >= 0) m |= 1 << l;
			}
			return m;
		}
	}
}
