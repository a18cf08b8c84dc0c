// Stand-in for Unity's engine (UnityEngine): Input, the named buttons, axes and keys, set by the host and the tests. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None = 0, Return = 13, Escape = 27, P = 112 }

	public sealed class Input {
		static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		// State as set by the host, and as seen by this frame and the one before.
		static readonly HashSet<string> setHeld = new HashSet<string>(), held = new HashSet<string>(), wasHeld = new HashSet<string>();
		static readonly HashSet<KeyCode> setKeys = new HashSet<KeyCode>(), keyHeld = new HashSet<KeyCode>(), keyWas = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> setAxes = new Dictionary<string, float>(), axisNow = new Dictionary<string, float>();

		// Host API.
		public static void DefineButtons(params string[] names){ foreach(string n in names) buttons[n] = true; }
		public static void DefineAxes(params string[] names){ foreach(string n in names) axes[n] = 0f; }
		public static void SetButton(string name, bool isHeld){
			Check(name, true);
			if(isHeld) setHeld.Add(name); else setHeld.Remove(name);
		}
		public static void SetAxis(string name, float value){
			if(!axes.ContainsKey(name)) throw new ArgumentException("Input Axis " + name + " is not setup.");
			setAxes[name] = value;
		}
		public static void SetKey(KeyCode key, bool isHeld){ if(isHeld) setKeys.Add(key); else setKeys.Remove(key); }

		internal static void NewFrame(){
			wasHeld.Clear(); wasHeld.UnionWith(held);
			held.Clear(); held.UnionWith(setHeld);
			foreach(KeyValuePair<string, float> a in setAxes) if(a.Value != 0f) held.Add(a.Key);
			axisNow.Clear();
			foreach(KeyValuePair<string, float> a in setAxes) axisNow[a.Key] = a.Value;
			keyWas.Clear(); keyWas.UnionWith(keyHeld);
			keyHeld.Clear(); keyHeld.UnionWith(setKeys);
		}
		internal static void Reset(){
			buttons.Clear(); axes.Clear();
			setHeld.Clear(); held.Clear(); wasHeld.Clear();
			setKeys.Clear(); keyHeld.Clear(); keyWas.Clear();
			setAxes.Clear(); axisNow.Clear();
		}

		static void Check(string name, bool button){
			if(name == null || !(buttons.ContainsKey(name) || axes.ContainsKey(name)))
				throw new ArgumentException((button ? "Input Button " : "Input Axis ") + name + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
		}

		public static bool GetButton(string buttonName){ Check(buttonName, true); return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName){ Check(buttonName, true); return held.Contains(buttonName) && !wasHeld.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName){ Check(buttonName, true); return !held.Contains(buttonName) && wasHeld.Contains(buttonName); }
		public static float GetAxis(string axisName){
			if(axisName != null && !axes.ContainsKey(axisName) && buttons.ContainsKey(axisName)) return held.Contains(axisName) ? 1f : 0f;
			if(axisName == null || !axes.ContainsKey(axisName)) throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
			float v;
			return axisNow.TryGetValue(axisName, out v) ? v : 0f;
		}
		/// <summary>
		/// Unity's GetAxis smooths keyboard and joystick input over time, and GetAxisRaw does not.
		/// Here GetAxis does no smoothing, so both return the value last set by SetAxis as of the
		/// latest NewFrame, or 1 or 0 for a button name.
		/// </summary>
		public static float GetAxisRaw(string axisName){ return GetAxis(axisName); }

		public static bool GetKey(KeyCode key){ return keyHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key){ return keyHeld.Contains(key) && !keyWas.Contains(key); }
		public static bool GetKeyUp(KeyCode key){ return !keyHeld.Contains(key) && keyWas.Contains(key); }
		public static bool GetKeyDown(string name){ return GetKeyDown(Key(name)); }
		/// <summary>
		/// Only "enter" and the names of this stub's four KeyCode values, in any letter case, are
		/// known here. Unity also accepts other key names, such as "space", which throw here.
		/// </summary>
		static KeyCode Key(string name){
			if(name == "enter") return KeyCode.Return;
			KeyCode k;
			if(Enum.TryParse(name, true, out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool anyKey { get { return held.Count > 0 || keyHeld.Count > 0; } }	}
}
