// Stand-in for Unity's engine (UnityEngine): Component, the base of everything attached to a GameObject. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal int order;
		internal bool awoken, onEnabled, started, pendingDestroy;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if(go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// This is only a string comparison here; Unity also reports an error when the tag is not
		/// defined in the project.
		/// </summary>
		public bool CompareTag(string t){ return go.tag == t; }

		public T GetComponent<T>(){ return go.GetComponent<T>(); }
		public Component GetComponent(Type type){ return go.GetComponent(type); }
		public T[] GetComponents<T>(){ return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(){ return go.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive){ return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(){ return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive){ return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(){ return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		internal bool enabledF = true;
		public bool enabled {
			get { return enabledF; }
			set {
				if(enabledF == value) return;
				enabledF = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledF && go != null && go.activeInHierarchy; } }
	}
}
