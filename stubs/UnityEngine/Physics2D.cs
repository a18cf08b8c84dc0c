// Stand-in for Unity's engine (UnityEngine): plain 2D physics (bodies moving by velocity, bounds overlap, solid bodies pushed apart, trigger/collision messages, joints, CircleCast). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
	[Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public sealed class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public RigidbodyConstraints2D constraints;
		public float mass = 1f;
		public float gravityScale = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		[NonSerialized] internal Vector2 force;
		[NonSerialized] internal float torque;
		[NonSerialized] internal bool hasTarget;
		[NonSerialized] internal Vector2 target;

		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public bool freezeRotation {
			get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
			set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
		}
		public void MovePosition(Vector2 position){ hasTarget = true; target = position; }
		public void AddForce(Vector2 force){ AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode){
			if(bodyType != RigidbodyType2D.Dynamic) return;
			if(mode == ForceMode2D.Impulse) velocity += f / Mass; else force += f;
		}
		public void AddTorque(float t, ForceMode2D mode){
			if(bodyType != RigidbodyType2D.Dynamic) return;
			if(mode == ForceMode2D.Impulse) angularVelocity += t / Mass * Mathf.Rad2Deg; else torque += t;
		}
		internal float Mass { get { return mass > 0f ? mass : 1f; } }
	}

	public class Collider2D : Behaviour {
		public Vector2 offset;
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody {
			get {
				for(Transform t = transform; t != null; t = t.parentT){
					Rigidbody2D rb = t.go.GetComponent<Rigidbody2D>();
					if(rb != null) return rb;
				}
				return null;
			}
		}
		public Bounds bounds {
			get {
				Vector2 lo, hi;
				Extent(out lo, out hi);
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(lo.x, lo.y, 0f), new Vector3(hi.x, hi.y, 0f));
				return b;
			}
		}
		internal virtual void Extent(out Vector2 lo, out Vector2 hi){ lo = hi = transform.TransformPoint(offset); }
		internal static void Box(Transform t, Vector2 c, Vector2 half, out Vector2 lo, out Vector2 hi){
			lo = new Vector2(float.MaxValue, float.MaxValue); hi = -lo;
			for(int i = 0; i < 4; i++){
				Vector2 p = t.TransformPoint(new Vector3(c.x + (i % 2 == 0 ? -half.x : half.x), c.y + (i < 2 ? -half.y : half.y), 0f));
				lo = new Vector2(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y));
				hi = new Vector2(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y));
			}
		}
		public virtual bool OverlapPoint(Vector2 point){
			Vector2 lo, hi;
			Extent(out lo, out hi);
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y;
		}
		internal Vector2 Center { get { Vector2 lo, hi; Extent(out lo, out hi); return (lo + hi) * 0.5f; } }
	}

	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override void Extent(out Vector2 lo, out Vector2 hi){ Box(transform, offset, size * 0.5f, out lo, out hi); }
		public override bool OverlapPoint(Vector2 point){
			Vector3 l = transform.InverseTransformPoint(point);
			return Math.Abs(l.x - offset.x) <= size.x * 0.5f && Math.Abs(l.y - offset.y) <= size.y * 0.5f;
		}
	}

	public sealed class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override void Extent(out Vector2 lo, out Vector2 hi){
			Vector2 c = transform.TransformPoint(offset);
			float r = WorldRadius;
			lo = c - new Vector2(r, r); hi = c + new Vector2(r, r);
		}
		public override bool OverlapPoint(Vector2 point){ return (point - (Vector2)transform.TransformPoint(offset)).magnitude <= WorldRadius; }
	}

	public sealed class PolygonCollider2D : Collider2D {
		public List<Vector2[]> paths = new List<Vector2[]>{ new Vector2[]{ new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
		public int pathCount { get { return paths.Count; } set { while(paths.Count < value) paths.Add(new Vector2[0]); if(paths.Count > value) paths.RemoveRange(value, paths.Count - value); } }
		public Vector2[] GetPath(int index){ return (Vector2[])paths[index].Clone(); }
		public void SetPath(int index, Vector2[] points){ if(index >= paths.Count) pathCount = index + 1; paths[index] = (Vector2[])points.Clone(); }
		internal override void Extent(out Vector2 lo, out Vector2 hi){
			lo = new Vector2(float.MaxValue, float.MaxValue); hi = -lo;
			foreach(Vector2[] path in paths) foreach(Vector2 v in path){
				Vector2 p = transform.TransformPoint(v + offset);
				lo = new Vector2(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y));
				hi = new Vector2(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y));
			}
			if(lo.x > hi.x) lo = hi = transform.position;
		}
		public override bool OverlapPoint(Vector2 point){
			Vector2 l = (Vector2)transform.InverseTransformPoint(point) - offset;
			bool inside = false;
			foreach(Vector2[] p in paths)
				for(int i = 0, j = p.Length - 1; i < p.Length; j = i++)
					if((p[i].y > l.y) != (p[j].y > l.y) && l.x < (p[j].x - p[i].x) * (l.y - p[i].y) / (p[j].y - p[i].y) + p[i].x) inside = !inside;
			return inside;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;
	}
	public sealed class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision2D {
		internal Collider2D other;
		internal Vector2 relVel;
		public Collider2D collider { get { return other; } }
		public GameObject gameObject { get { return other.gameObject; } }
		public Vector2 relativeVelocity { get { return relVel; } }
	}

	public struct RaycastHit2D {
		internal Collider2D col;
		public Vector2 point;
		public float distance;
		public Collider2D collider { get { return col; } }
	}

	public class Joint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public bool enableCollision;
	}
	public class AnchoredJoint2D : Joint2D {
		public Vector2 anchor;
		public Vector2 connectedAnchor;
		internal Vector2 ConnectedWorld { get { return connectedBody == null ? connectedAnchor : (Vector2)connectedBody.transform.TransformPoint(connectedAnchor); } }
	}
	public sealed class HingeJoint2D : AnchoredJoint2D {}
	public sealed class DistanceJoint2D : AnchoredJoint2D {
		public float distance = 1f;
		public bool maxDistanceOnly;
	}

	public class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		public const int DefaultRaycastLayers = -5;

		struct Pair : IEquatable<Pair> {
			public Collider2D a, b; public bool trigger;
			public bool Equals(Pair o){ return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) && trigger == o.trigger; }
			public override int GetHashCode(){ return HashCode.Combine(a.id, b.id, trigger); }
		}
		static HashSet<Pair> contacts = new HashSet<Pair>();

		internal static void Clear(){ contacts.Clear(); gravity = new Vector2(0f, -9.81f); }

		static bool Live(Component c){ return !c.destroyed && c.go != null && !c.go.isAsset && c.go.activeInHierarchy; }
		static List<Collider2D> Colliders(){
			List<Collider2D> r = new List<Collider2D>();
			foreach(Component c in Engine.comps) if(c is Collider2D col && col.enabledF && Live(col)) r.Add(col);
			return r;
		}

		internal static void Step(float dt){
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach(Component c in Engine.comps) if(c is Rigidbody2D rb && Live(rb)) bodies.Add(rb);
			foreach(Rigidbody2D rb in bodies) Move(rb, dt);
			foreach(Component c in Engine.comps.ToArray())
				if(c is AnchoredJoint2D j && j.enabledF && Live(j)){
					Rigidbody2D own = j.GetComponent<Rigidbody2D>();
					if(own == null || own.bodyType == RigidbodyType2D.Static || (j.connectedBody != null && !Live(j.connectedBody))) continue;
					Vector2 before = own.transform.position;
					Hold(j, own);
					if(dt > 0f && own.bodyType == RigidbodyType2D.Dynamic) own.velocity += ((Vector2)own.transform.position - before) / dt;
				}
			Contacts(bodies);
		}

		static void Move(Rigidbody2D rb, float dt){
			Transform t = rb.transform;
			if(rb.bodyType == RigidbodyType2D.Static){ rb.force = Vector2.zero; rb.torque = 0f; rb.hasTarget = false; return; }
			if(rb.bodyType == RigidbodyType2D.Dynamic){
				rb.velocity += (gravity * rb.gravityScale + rb.force / rb.Mass) * dt;
				rb.velocity *= 1f / (1f + dt * Math.Max(0f, rb.drag));
				rb.angularVelocity += rb.torque / rb.Mass * Mathf.Rad2Deg * dt;
				rb.angularVelocity *= 1f / (1f + dt * Math.Max(0f, rb.angularDrag));
			}
			rb.force = Vector2.zero; rb.torque = 0f;
			if((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0f;
			if((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0f;
			if(rb.freezeRotation) rb.angularVelocity = 0f;
			Vector3 p = t.position;
			if(rb.hasTarget){ rb.hasTarget = false; t.position = new Vector3(rb.target.x, rb.target.y, p.z); }
			else if(rb.velocity != Vector2.zero) t.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);
			if(rb.angularVelocity != 0f) t.rotation = Quaternion.Euler(0f, 0f, t.eulerAngles.z + rb.angularVelocity * dt);
		}

		static void Hold(AnchoredJoint2D j, Rigidbody2D own){
			Transform t = own.transform;
			Vector2 mine = j.transform.TransformPoint(j.anchor), other = j.ConnectedWorld;
			Vector2 want = other;
			if(j is DistanceJoint2D d){
				Vector2 dir = mine - other;
				float len = dir.magnitude;
				if(d.maxDistanceOnly && len <= d.distance) return;
				want = other + (len > 1e-6f ? dir / len : Vector2.down) * d.distance;
			}
			Vector2 delta = want - mine;
			Vector3 p = t.position;
			t.position = new Vector3(p.x + delta.x, p.y + delta.y, p.z);
		}

		static bool Dynamic(Rigidbody2D rb){ return rb != null && rb.bodyType == RigidbodyType2D.Dynamic; }

		static void Contacts(List<Rigidbody2D> bodies){
			List<Collider2D> cols = Colliders();
			int n = cols.Count;
			Vector2[] lo = new Vector2[n], hi = new Vector2[n];
			Rigidbody2D[] rbs = new Rigidbody2D[n];
			for(int i = 0; i < n; i++){
				cols[i].Extent(out lo[i], out hi[i]);
				Rigidbody2D rb = cols[i].attachedRigidbody;
				rbs[i] = rb != null && Live(rb) ? rb : null;
			}
			Separate(cols, lo, hi, rbs);
			HashSet<Pair> now = new HashSet<Pair>();
			for(int i = 0; i < n; i++) for(int k = i + 1; k < n; k++){
				if(rbs[i] == null && rbs[k] == null) continue;
				if(ReferenceEquals(rbs[i], rbs[k])) continue;
				bool trig = cols[i].isTrigger || cols[k].isTrigger;
				// Solid colliders stay in contact while they touch (within Unity's default contact offset).
				float m = trig ? 0f : ContactOffset;
				if(lo[i].x >= hi[k].x + m || lo[k].x >= hi[i].x + m || lo[i].y >= hi[k].y + m || lo[k].y >= hi[i].y + m) continue;
				if(trig && !Overlap(cols[i], cols[k])) continue;
				if(!trig && !Dynamic(rbs[i]) && !Dynamic(rbs[k])) continue;
				Collider2D a = cols[i], b = cols[k];
				if(a.id > b.id){ Collider2D x = a; a = b; b = x; }
				now.Add(new Pair{ a = a, b = b, trigger = trig });
			}
			HashSet<Pair> old = contacts;
			contacts = now;
			foreach(Pair p in old) if(!now.Contains(p)) Send(p, p.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
			foreach(Pair p in now) Send(p, old.Contains(p) ? (p.trigger ? "OnTriggerStay2D" : "OnCollisionStay2D") : (p.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"));
		}

		const float ContactOffset = 0.01f;

		// Pushes each Dynamic body's solid colliders out of the solid colliders they overlap (by
		// bounds), along the axis of least overlap: fully out of static, kinematic and bodyless ones,
		// shared by mass between two Dynamic bodies. The velocity into the contact is lost (between
		// two Dynamic bodies they keep their common velocity, by momentum).
		static void Separate(List<Collider2D> cols, Vector2[] lo, Vector2[] hi, Rigidbody2D[] rbs){
			for(int i = 0; i < cols.Count; i++){
				if(!Dynamic(rbs[i]) || cols[i].isTrigger) continue;
				for(int k = 0; k < cols.Count; k++){
					Rigidbody2D a = rbs[i], b = rbs[k];
					if(cols[k].isTrigger || ReferenceEquals(a, b) || (Dynamic(b) && k < i)) continue;
					float ox = Math.Min(hi[i].x, hi[k].x) - Math.Max(lo[i].x, lo[k].x), oy = Math.Min(hi[i].y, hi[k].y) - Math.Max(lo[i].y, lo[k].y);
					if(ox <= 0f || oy <= 0f) continue;
					Vector2 n = ox < oy ? new Vector2(lo[i].x + hi[i].x < lo[k].x + hi[k].x ? -1f : 1f, 0f) : new Vector2(0f, lo[i].y + hi[i].y < lo[k].y + hi[k].y ? -1f : 1f);
					float d = Math.Min(ox, oy), share = Dynamic(b) ? b.Mass / (a.Mass + b.Mass) : 1f;
					Shift(a, n * (d * share), lo, hi, rbs);
					if(Dynamic(b)) Shift(b, n * (d * (share - 1f)), lo, hi, rbs);
					float va = Vector2.Dot(a.velocity, n), vb = b == null || b.bodyType == RigidbodyType2D.Static ? 0f : Vector2.Dot(b.velocity, n);
					if(va >= vb) continue;
					float vc = Dynamic(b) ? (a.Mass * va + b.Mass * vb) / (a.Mass + b.Mass) : vb;
					a.velocity += n * (vc - va);
					if(Dynamic(b)) b.velocity += n * (vc - vb);
				}
			}
		}
		static void Shift(Rigidbody2D rb, Vector2 d, Vector2[] lo, Vector2[] hi, Rigidbody2D[] rbs){
			Vector3 p = rb.transform.position;
			rb.transform.position = new Vector3(p.x + d.x, p.y + d.y, p.z);
			for(int j = 0; j < rbs.Length; j++) if(ReferenceEquals(rbs[j], rb)){ lo[j] += d; hi[j] += d; }
		}

		static void Send(Pair p, string msg){
			SendTo(p.a, p.b, msg, p.trigger);
			SendTo(p.b, p.a, msg, p.trigger);
		}
		static void SendTo(Collider2D self, Collider2D other, string msg, bool trigger){
			if(self.destroyed || self.go == null || !self.go.activeInHierarchy) return;
			object arg = other;
			if(!trigger){
				Rigidbody2D ra = self.attachedRigidbody, rb = other.destroyed ? null : other.attachedRigidbody;
				Vector2 va = ra == null ? Vector2.zero : ra.velocity, vb = rb == null ? Vector2.zero : rb.velocity;
				arg = new Collision2D{ other = other, relVel = vb - va };
			}
			Engine.SendAll(self.go, msg, arg);
			Rigidbody2D body = self.attachedRigidbody;
			if(body != null && body.go != self.go) Engine.SendAll(body.go, msg, arg);
		}

		static bool Overlap(Collider2D a, Collider2D b){
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			if(ca != null && cb != null) return (ca.Center - cb.Center).magnitude < ca.WorldRadius + cb.WorldRadius;
			if(ca != null) return CircleHits(ca.Center, ca.WorldRadius, b);
			if(cb != null) return CircleHits(cb.Center, cb.WorldRadius, a);
			return true;
		}
		static bool CircleHits(Vector2 c, float r, Collider2D col){
			if(col is CircleCollider2D cc) return (cc.Center - c).magnitude < r + cc.WorldRadius;
			Vector2 lo, hi;
			col.Extent(out lo, out hi);
			float x = Math.Max(lo.x, Math.Min(c.x, hi.x)), y = Math.Max(lo.y, Math.Min(c.y, hi.y));
			return (new Vector2(x, y) - c).magnitude < r || (c.x > lo.x && c.x < hi.x && c.y > lo.y && c.y < hi.y);
		}

		static bool InMask(Collider2D c, int mask){ return (mask & (1 << c.go.layer)) != 0; }

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask){
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
			if(float.IsInfinity(distance)) distance = 1000f;
			int steps = Math.Min(400, Math.Max(1, (int)Math.Ceiling(distance / Math.Max(0.01f, radius * 0.5f))));
			foreach(Collider2D c in Colliders()){
				if(!InMask(c, layerMask)) continue;
				for(int s = 0; s <= steps; s++){
					float d = distance * s / steps;
					Vector2 p = origin + dir * d;
					if(CircleHits(p, radius, c)){
						hits.Add(new RaycastHit2D{ col = c, point = p, distance = d });
						break;
					}
				}
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers){
			foreach(Collider2D c in Colliders()) if(InMask(c, layerMask) && c.OverlapPoint(point)) return c;
			return null;
		}
	}
}
