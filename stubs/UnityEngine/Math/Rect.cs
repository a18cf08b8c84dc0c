// Stand-in for Unity's engine (UnityEngine): Rect, a 2D rectangle value. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Rect : IEquatable<Rect> {
		float mx, my, mw, mh;

		public Rect(float x, float y, float width, float height){ mx = x; my = y; mw = width; mh = height; }

		public float x { get { return mx; } set { mx = value; } }
		public float y { get { return my; } set { my = value; } }
		public float width { get { return mw; } set { mw = value; } }
		public float height { get { return mh; } set { mh = value; } }
		/// <summary>
		/// These four edges are read-only here, unlike Unity, where setting xMin or yMin moves that
		/// edge while the opposite edge stays put.
		/// </summary>
		public float xMin { get { return mx; } }
		public float yMin { get { return my; } }
		public float xMax { get { return mx + mw; } }
		public float yMax { get { return my + mh; } }
		public Vector2 center { get { return new Vector2(mx + mw / 2f, my + mh / 2f); } }

		public bool Contains(Vector2 p){ return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }

		public static bool operator ==(Rect a, Rect b){ return a.Equals(b); }
		public static bool operator !=(Rect a, Rect b){ return !a.Equals(b); }

		public bool Equals(Rect o){ return mx.Equals(o.mx) && my.Equals(o.my) && mw.Equals(o.mw) && mh.Equals(o.mh); }
		public override bool Equals(object o){ return o is Rect && Equals((Rect)o); }
		public override int GetHashCode(){ return HashCode.Combine(mx, my, mw, mh); }
		public override string ToString(){
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(x:" + mx.ToString("F2", c) + ", y:" + my.ToString("F2", c) + ", width:" + mw.ToString("F2", c) + ", height:" + mh.ToString("F2", c) + ")";
		}
	}
}
