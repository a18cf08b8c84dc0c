// Stand-in for Unity's engine (UnityEngine.SceneManagement): SceneManager, scenes built by code the host registers (stand-in only: Register). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Host API: the builder that creates a scene's objects.
		public static void Register(string name, Action build){ scenes[name] = build; }

		public static void LoadScene(string sceneName){
			if(!scenes.ContainsKey(sceneName)){
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingScene = sceneName;
		}

		internal static void Clear(){ scenes.Clear(); }

		internal static void LoadNow(string name){
			Engine.UnloadScene();
			Time.levelLoadTime = Time.time;
			Engine.suppress++;
			try { scenes[name](); } finally { Engine.suppress--; }
			Engine.SweepAfterBuild();
		}
	}
}
