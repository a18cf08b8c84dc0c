// Stand-in for Unity's engine (UnityEngine): the engine's loop and object world, driven by the host and the tests (stand-in only API). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static bool quitRequested;
		public static int frameCount;
		internal static int assetMode;
		internal static int suppress;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> assets = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static string pendingScene;
		static int compOrder;

		public static void Frame(){
			frameCount++;
			Time.Advance();
			Input.NewFrame();
			Sweep();
			foreach(Component c in comps.ToArray())
				if(c is MonoBehaviour mb && !mb.started && Ready(mb)){
					mb.started = true;
					Send(mb, "Start", null);
				}
			// Physics steps once per frame by that frame's deltaTime and no FixedUpdate message is
			// sent, unlike Unity, which runs physics and FixedUpdate on a fixed timestep, zero or
			// more times a frame.
			Physics2D.Step(Time.deltaTime);
			Loop("Update");
			Coroutines.TickInvokes();
			Coroutines.Tick();
			Loop("LateUpdate");
			float now = Time.time;
			for(List<KeyValuePair<Object, float>> due; (due = doomed.FindAll(d => d.Value <= now)).Count > 0; ){
				doomed.RemoveAll(d => d.Value <= now);
				foreach(KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
			}
			if(pendingScene != null){
				string s = pendingScene;
				pendingScene = null;
				SceneManagement.SceneManager.LoadNow(s);
			}
		}

		public static void Reset(){
			foreach(GameObject g in objects) Kill(g);
			foreach(GameObject g in assets) Kill(g);
			objects.Clear(); assets.Clear(); comps.Clear(); doomed.Clear();
			pendingScene = null;
			assetMode = suppress = 0;
			frameCount = 0;
			quitRequested = false;
			Coroutines.Clear();
			Physics2D.Clear();
			Time.Reset();
			Input.Reset();
			LayerMask.Clear();
			Resources.Clear();
			SceneManagement.SceneManager.Clear();
		}
		static void Kill(GameObject g){
			g.destroyed = true;
			foreach(Component c in g.comps) c.destroyed = true;
		}

		static bool Ready(MonoBehaviour mb){ return !mb.destroyed && mb.enabledF && mb.onEnabled && mb.go.activeInHierarchy; }
		// Only those ready when the pass begins: one enabled during it waits for the next frame.
		static void Loop(string msg){
			List<MonoBehaviour> ready = new List<MonoBehaviour>();
			foreach(Component c in comps)
				if(c is MonoBehaviour mb && mb.started && Ready(mb)) ready.Add(mb);
			foreach(MonoBehaviour mb in ready)
				if(Ready(mb)) Send(mb, msg, null);
		}

		internal static void Register(GameObject g){ (g.isAsset ? assets : objects).Add(g); }
		internal static void Attach(GameObject g, Component c){
			c.go = g;
			c.order = ++compOrder;
			g.comps.Add(c);
			if(!g.isAsset) comps.Add(c);
		}
		internal static void Added(Component c){
			if(!c.go.isAsset && suppress == 0 && c.go.activeInHierarchy) Wake(c);
		}
		internal static IEnumerable<GameObject> LiveObjects(){
			foreach(GameObject g in objects.ToArray()) if(!g.destroyed) yield return g;
		}

		// Awake then OnEnable, as a component first becomes active.
		static void Wake(Component c){
			if(c.destroyed || c.go == null || !c.go.activeInHierarchy) return;
			if(!c.awoken){
				c.awoken = true;
				if(c is MonoBehaviour) Send(c, "Awake", null);
			}
			if(c is Behaviour b && b.enabledF && !c.onEnabled && !c.destroyed && c.go.activeInHierarchy){
				c.onEnabled = true;
				if(c is MonoBehaviour) Send(c, "OnEnable", null);
			}
		}
		static void Sweep(){
			if(suppress > 0) return;
			foreach(Component c in comps.ToArray())
				if(!c.destroyed && (!c.awoken || (c is Behaviour b && b.enabledF && !c.onEnabled)) && c.go.activeInHierarchy) Wake(c);
		}
		internal static void SweepAfterBuild(){ Sweep(); }

		static List<Component> Subtree(GameObject g){
			List<Component> r = new List<Component>();
			Collect(g.tr, r);
			r.Sort((a, b) => a.order.CompareTo(b.order));
			return r;
		}
		static void Collect(Transform t, List<Component> r){
			r.AddRange(t.go.comps);
			foreach(Transform ch in t.children) Collect(ch, r);
		}
		internal static void Activate(GameObject g){
			if(g.isAsset || suppress > 0) return;
			foreach(Component c in Subtree(g)) Wake(c);
		}
		internal static void Deactivate(GameObject g){
			if(g.isAsset) return;
			foreach(Component c in Subtree(g)){
				if(c is MonoBehaviour mb) Coroutines.StopAll(mb);
				if(c.onEnabled && !c.destroyed && !c.go.activeInHierarchy){
					c.onEnabled = false;
					if(c is MonoBehaviour) Send(c, "OnDisable", null);
				}
			}
		}
		internal static void EnabledChanged(Behaviour b){
			if(b.go == null || b.go.isAsset || suppress > 0 || !b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			if(b.enabledF && !b.onEnabled){
				b.onEnabled = true;
				if(b is MonoBehaviour) Send(b, "OnEnable", null);
			} else if(!b.enabledF && b.onEnabled){
				b.onEnabled = false;
				if(b is MonoBehaviour) Send(b, "OnDisable", null);
			}
		}

		internal static void ScheduleDestroy(Object o, float delay){
			if(o is GameObject g){ if(g.pendingDestroy && delay <= 0f) return; if(delay <= 0f) g.pendingDestroy = true; }
			if(o is Component c){
				if(c is Transform){ Debug.LogError("Destroying the transform component is not allowed."); return; }
				if(c.pendingDestroy && delay <= 0f) return;
				if(delay <= 0f) c.pendingDestroy = true;
			}
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o){
			if(o.destroyed) return;
			if(o is GameObject g){
				List<Component> all = Subtree(g);
				if(!g.isAsset){
					foreach(Component c in all)
						if(c.onEnabled && !c.destroyed){ c.onEnabled = false; if(c is MonoBehaviour) Send(c, "OnDisable", null); }
					foreach(Component c in all)
						if(c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy", null);
				}
				if(g.destroyed) return;
				if(g.tr.parentT != null) Drop(g.tr.parentT.children, g.tr);
				g.tr.parentT = null;
				MarkDead(g.tr);
			} else if(o is Component c){
				if(c is Transform) return;
				if(c.onEnabled){ c.onEnabled = false; if(c is MonoBehaviour) Send(c, "OnDisable", null); }
				if(c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null);
				if(c.destroyed) return;
				c.destroyed = true;
				Drop(c.go.comps, c);
				Drop(comps, c);
				if(c is MonoBehaviour m) Coroutines.Forget(m);
			} else o.destroyed = true;
		}
		static void MarkDead(Transform t){
			foreach(Transform ch in t.children) MarkDead(ch);
			GameObject g = t.go;
			g.destroyed = true;
			Drop(g.isAsset ? assets : objects, g);
			foreach(Component c in g.comps){
				c.destroyed = true;
				Drop(comps, c);
				if(c is MonoBehaviour m) Coroutines.Forget(m);
			}
		}
		static void Drop<T>(List<T> list, T item) where T : class {
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if(i >= 0) list.RemoveAt(i);
		}
		internal static void UnloadScene(){
			foreach(GameObject g in objects.ToArray())
				if(!g.destroyed && g.tr.parentT == null && !g.keep) DestroyNow(g);
			doomed.RemoveAll(d => d.Key.destroyed);
		}

		// Messages: methods found by name at any access level, base classes included.
		internal static object Send(Component c, string msg, object arg){
			MethodInfo m = Messages.Find(c.GetType(), msg, arg == null ? 0 : 1);
			if(m == null && arg != null) m = Messages.Find(c.GetType(), msg, 0);
			if(m == null) return null;
			object r = Messages.Call(c, m, m.GetParameters().Length == 1 ? new object[]{ arg } : null);
			if(r is IEnumerator e && c is MonoBehaviour mb && !mb.destroyed) Coroutines.Start(mb, e, null);
			return r;
		}
		internal static void SendAll(GameObject g, string msg, object arg){
			foreach(Component c in g.comps.ToArray())
				if(c is MonoBehaviour mb && !mb.destroyed && mb.enabledF && mb.awoken) Send(mb, msg, arg);
		}

		// Finding (scene objects only, active ones).
		internal static IEnumerable<Object> FindAll(Type type){
			foreach(Component c in comps.ToArray())
				if(!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) yield return c;
			if(type.IsAssignableFrom(typeof(GameObject)))
				foreach(GameObject g in LiveObjects()) if(g.activeInHierarchy) yield return g;
		}
		internal static GameObject FindByPath(string path){
			if(string.IsNullOrEmpty(path)) return null;
			bool rooted = path[0] == '/';
			if(rooted) path = path.Substring(1);
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach(GameObject g in LiveObjects()){
				if(g.name != first || !g.activeInHierarchy || (rooted && g.tr.parentT != null)) continue;
				if(slash < 0) return g;
				Transform t = g.tr.Find(path.Substring(slash + 1));
				if(t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		// Instantiate: clones the whole hierarchy, remapping references that point inside it.
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot){
			if(original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if(src == null){
				// This is a plain shallow copy, so reference fields are shared with the original,
				// while Unity's Instantiate copies the object's serialized data.
				Object copy = Copier.Shallow(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			suppress++;
			try {
				root = CloneTree(src.tr, parent, map);
				foreach(Component c in Subtree(src))
					if(!(c is Transform)) Copier.Fields(c, (Component)map[c], map);
				root.name = src.name + "(Clone)";
				if(place){ root.tr.position = pos; root.tr.rotation = rot; }
				else if(parent == null){ root.tr.localPosition = src.tr.position; root.tr.localRotation = src.tr.rotation; }
			} finally { suppress--; }
			Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}
		static GameObject CloneTree(Transform s, Transform parent, Dictionary<object, object> map){
			GameObject g = new GameObject(s.go.name);
			map[s.go] = g;
			map[s] = g.tr;
			g.layer = s.go.layer;
			g.tag = s.go.tag;
			g.selfActive = s.go.selfActive;
			g.tr.localPosition = s.localPosition;
			g.tr.localRotation = s.localRotation;
			g.tr.localScale = s.localScale;
			if(parent != null){ g.tr.parentT = parent; parent.children.Add(g.tr); }
			foreach(Component c in s.go.comps){
				if(c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(g, n);
				map[c] = n;
			}
			foreach(Transform ch in s.children) CloneTree(ch, g.tr, map);
			return g;
		}
	}

	static class Messages {
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int argc){
			MethodInfo m;
			if(cache.TryGetValue((type, name, argc), out m)) return m;
			for(Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach(MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if(mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition){ m = mi; break; }
			cache[(type, name, argc)] = m;
			return m;
		}
		internal static object Call(object target, MethodInfo m, object[] args){
			try {
				return m.Invoke(target, args);
			} catch(TargetInvocationException e){
				Debug.LogError(Describe(e.InnerException ?? e));
				return null;
			}
		}
		// Unity's console form of an exception, without the reflection frames.
		internal static string Describe(Exception x){
			List<string> lines = new List<string>{ x.GetType().Name + ": " + x.Message };
			foreach(string l in (x.StackTrace ?? "").Split('\n')) if(!l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_")) lines.Add(l.TrimEnd());
			return string.Join("\n", lines);
		}
	}
}
