// Stand-in for Unity's engine (UnityEngine): GameObject, a named object holding components. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool selfActive = true;
		internal bool isAsset;
		internal bool keep;
		internal bool pendingDestroy;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object"){}
		public GameObject(string name){
			this.name = name;
			isAsset = Engine.assetMode > 0;
			tr = new Transform();
			Engine.Attach(this, tr);
			Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
		/// <summary>
		/// Unity reports an error when the tag is not defined in the project. This stub only
		/// compares the strings, so any tag gives a plain true or false.
		/// </summary>
		public bool CompareTag(string t){ return tag == t; }

		public void SetActive(bool value){
			if(value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			bool now = activeInHierarchy;
			if(was && !now) Engine.Deactivate(this);
			else if(!was && now) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type){
			if(type == typeof(Transform)) return tr;
			foreach(RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(rc.type != null && GetComponent(rc.type) == null) AddComponent(rc.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>(){
			foreach(Component c in comps) if(c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type){
			foreach(Component c in comps) if(type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>(){
			List<T> r = new List<T>();
			foreach(Component c in comps) if(c is T t) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>(){ return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive){
			foreach(T t in Walk<T>(tr, includeInactive)) return t;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(){ return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive){ return new List<T>(Walk<T>(tr, includeInactive)).ToArray(); }
		public T GetComponentInParent<T>(){
			for(Transform t = tr; t != null; t = t.parentT){
				if(!t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if(c != null) return c;
			}
			return default(T);
		}

		static IEnumerable<T> Walk<T>(Transform t, bool includeInactive){
			if(!includeInactive && !t.go.activeInHierarchy) yield break;
			foreach(Component c in t.go.comps) if(c is T x) yield return x;
			foreach(Transform ch in t.children.ToArray()) foreach(T x in Walk<T>(ch, includeInactive)) yield return x;
		}

		public static GameObject Find(string name){ return Engine.FindByPath(name); }
	}
}
