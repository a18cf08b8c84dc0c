// Stand-in for Unity's engine (UnityEngine): Animator, which remembers its parameters and the state last played (no animation runs). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object {
		// The parameters the controller declares (what Animator.parameters lists).
		public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
	}

	public sealed class AnimatorControllerParameter {
		public string name { get; set; }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name){ return state == name; }
	}

	public sealed class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		[NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();
		[NonSerialized] string state;
		static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();

		public static int StringToHash(string name){
			uint h = 2166136261;
			foreach(char c in name){ h ^= c; h *= 16777619; }
			hashes[(int)h] = name;
			return (int)h;
		}
		static string Name(int id){ string n; return hashes.TryGetValue(id, out n) ? n : id.ToString(); }

		T Get<T>(string name){ object v; return values.TryGetValue(name, out v) && v is T t ? t : default(T); }
		public void SetBool(string name, bool value){ values[name] = value; }
		public void SetBool(int id, bool value){ SetBool(Name(id), value); }
		public bool GetBool(string name){ return Get<bool>(name); }
		public void SetFloat(string name, float value){ values[name] = value; }
		public float GetFloat(string name){ return Get<float>(name); }
		public void SetInteger(string name, int value){ values[name] = value; }
		public int GetInteger(string name){ return Get<int>(name); }
		/// <summary>
		/// A trigger stays true here, because nothing clears it; Unity clears a trigger when a
		/// transition uses it.
		/// </summary>
		public void SetTrigger(string name){ values[name] = true; }

		public void Play(string stateName){ state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){ return new AnimatorStateInfo{ state = state }; }

		public AnimatorControllerParameter[] parameters {
			get {
				List<AnimatorControllerParameter> r = new List<AnimatorControllerParameter>();
				HashSet<string> seen = new HashSet<string>();
				if(runtimeAnimatorController != null)
					foreach(AnimatorControllerParameter p in runtimeAnimatorController.parameters) if(seen.Add(p.name)) r.Add(p);
				// Names that were only ever set are listed too; Unity lists only the controller's
				// parameters and just warns when an undeclared one is set.
				foreach(string n in values.Keys) if(seen.Add(n)) r.Add(new AnimatorControllerParameter{ name = n });
				return r.ToArray();
			}
		}
	}
}
