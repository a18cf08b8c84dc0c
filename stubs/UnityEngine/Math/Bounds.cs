// Stand-in for Unity's engine (UnityEngine): Bounds, an axis-aligned box value. Not Unity's code.
using System;

namespace UnityEngine {
	public struct Bounds : IEquatable<Bounds> {
		Vector3 c, e;

		public Bounds(Vector3 center, Vector3 size){ c = center; e = size * 0.5f; }

		public Vector3 center { get { return c; } set { c = value; } }
		public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
		public Vector3 extents { get { return e; } set { e = value; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }

		public void SetMinMax(Vector3 min, Vector3 max){ e = (max - min) * 0.5f; c = min + e; }
		public void Encapsulate(Vector3 p){
			Vector3 lo = min, hi = max;
			SetMinMax(new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z)),
				new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z)));
		}
		public bool Contains(Vector3 p){
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}
		public bool Intersects(Bounds o){
			Vector3 lo = min, hi = max, olo = o.min, ohi = o.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		public static bool operator ==(Bounds a, Bounds b){ return a.c == b.c && a.e == b.e; }
		public static bool operator !=(Bounds a, Bounds b){ return !(a == b); }

		public bool Equals(Bounds o){ return c.Equals(o.c) && e.Equals(o.e); }
		public override bool Equals(object o){ return o is Bounds && Equals((Bounds)o); }
		public override int GetHashCode(){ return HashCode.Combine(c, e); }
		public override string ToString(){ return "Center: " + c + ", Extents: " + e; }
	}
}
