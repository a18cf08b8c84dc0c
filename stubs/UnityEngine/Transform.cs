// Stand-in for Unity's engine (UnityEngine): Transform, the position/rotation/scale hierarchy of GameObjects. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lpos;
		Quaternion lrot = Quaternion.identity;
		Vector3 lscale = Vector3.one;

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			get {
				Vector3 s = lscale;
				// Local scales are multiplied component by component, ignoring rotations, so the
				// result can differ from Unity's when a rotated parent is scaled unevenly.
				for(Transform p = parentT; p != null; p = p.parentT) s = new Vector3(s.x * p.lscale.x, s.y * p.lscale.y, s.z * p.lscale.z);
				return s;
			}
		}
		/// <summary>
		/// There is only a getter here, while Unity's Transform.up can also be assigned to rotate
		/// the transform.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p){
			Vector3 s = new Vector3(p.x * lscale.x, p.y * lscale.y, p.z * lscale.z);
			Vector3 local = lpos + lrot * s;
			return parentT == null ? local : parentT.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p){
			Vector3 local = parentT == null ? p : parentT.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(lrot) * (local - lpos);
			return new Vector3(Div(r.x, lscale.x), Div(r.y, lscale.y), Div(r.z, lscale.z));
		}
		static float Div(float a, float b){ return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation){ position = position + rotation * translation; }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p){ SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays){
			if(p == this) return;
			for(Transform a = p; a != null; a = a.parentT) if(a == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			if(parentT != null) parentT.children.Remove(this);
			parentT = p;
			if(p != null) p.children.Add(this);
			if(worldPositionStays){
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if(was && !now) Engine.Deactivate(go);
			else if(!was && now) Engine.Activate(go);
		}
		public Transform root { get { Transform t = this; while(t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index){ return children[index]; }

		public Transform Find(string n){
			Transform t = this;
			foreach(string part in n.Split('/')){
				Transform found = null;
				foreach(Transform c in t.children) if(c.go.name == part){ found = c; break; }
				if(found == null) return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator(){ return children.ToArray().GetEnumerator(); }
	}
}
