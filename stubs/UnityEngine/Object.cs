// Stand-in for Unity's engine (UnityEngine): Object, the base of engine objects (==null when destroyed, Instantiate, Destroy, Find). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId;
		internal int id = ++nextId;
		internal static int NewId(){ return ++nextId; }
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool Dead(Object o){ return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b){
			bool an = Dead(a), bn = Dead(b);
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return !Dead(o); }
		public override bool Equals(object o){ return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode(){ return id; }
		public override string ToString(){ return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj){ Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t){
			if(Dead(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		/// <summary>
		/// Unity's DontDestroyOnLoad works only on a root GameObject or a component on one, and
		/// only warns for anything else. This stub instead sets keep on the root of whatever
		/// hierarchy the target sits in, so a child object or a component on one still marks its
		/// whole tree.
		/// </summary>
		public static void DontDestroyOnLoad(Object target){
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if(go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, true, position, rotation); }

		public static T FindObjectOfType<T>(){
			foreach(Object o in Engine.FindAll(typeof(T))) return (T)(object)o;
			return default(T);
		}
		public static T[] FindObjectsOfType<T>(){
			List<T> r = new List<T>();
			foreach(Object o in Engine.FindAll(typeof(T))) r.Add((T)(object)o);
			return r.ToArray();
		}
	}
}
