// Stand-in for Unity's engine (UnityEngine): Vector4, a 4D vector value. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector4 : IEquatable<Vector4> {
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public Vector4(float x, float y, float z){ this.x = x; this.y = y; this.z = z; w = 0f; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public static bool operator ==(Vector4 a, Vector4 b){
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z, dw = a.w - b.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < 1e-10f;
		}
		public static bool operator !=(Vector4 a, Vector4 b){ return !(a == b); }

		public bool Equals(Vector4 o){ return x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w); }
		public override bool Equals(object o){ return o is Vector4 && Equals((Vector4)o); }
		public override int GetHashCode(){ return HashCode.Combine(x, y, z, w); }
		public override string ToString(){
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ", " + w.ToString("F1", c) + ")";
		}
	}
}
