// Stand-in for Unity's engine (UnityEngine): Resources, the data files beside the program and the prefabs the host registers (stand-in only: Register, root). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// A .png yields a Texture2D whose width and height are read from the PNG header alone, with no
	/// pixels loaded, unlike Unity, which imports the whole image.
	/// </summary>
	public static class Resources {
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object[]> files = new Dictionary<string, Object[]>();

		// Host API: a prefab, built in asset mode on its first load.
		public static void Register(string path, Func<GameObject> build){ prefabs[Norm(path)] = build; built.Remove(Norm(path)); }

		internal static void Clear(){ prefabs.Clear(); built.Clear(); files.Clear(); }

		static string Norm(string p){ return p.Replace('\\', '/').Trim('/'); }

		static GameObject Prefab(string path){
			GameObject g;
			if(built.TryGetValue(path, out g) && g != null) return g;
			Func<GameObject> build;
			if(!prefabs.TryGetValue(path, out build)) return null;
			Engine.assetMode++;
			try { g = build(); } finally { Engine.assetMode--; }
			built[path] = g;
			return g;
		}

		// The directory entries matching a Resources path (case does not matter), without extension for files.
		static string Dir(string[] parts, int count){
			string d = root;
			for(int i = 0; i < count; i++){
				if(!Directory.Exists(d)) return null;
				string next = null;
				foreach(string e in Directory.GetDirectories(d)) if(string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase)){ next = e; break; }
				if(next == null) return null;
				d = next;
			}
			return Directory.Exists(d) ? d : null;
		}
		static List<string> Files(string path){
			List<string> r = new List<string>();
			string[] parts = path.Split('/');
			string d = Dir(parts, parts.Length - 1);
			if(d == null) return r;
			foreach(string f in Directory.GetFiles(d))
				if(!f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)) r.Add(f);
			r.Sort(StringComparer.Ordinal);
			return r;
		}

		static Object[] Assets(string file){
			Object[] a;
			if(files.TryGetValue(file, out a)) return a;
			string name = Path.GetFileNameWithoutExtension(file), ext = Path.GetExtension(file).ToLowerInvariant();
			if(ext == ".png"){
				Texture2D t = new Texture2D(1, 1);
				t.name = name;
				byte[] b = File.ReadAllBytes(file);
				if(b.Length >= 24){
					t.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
					t.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				}
				Sprite s = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f));
				s.name = name;
				a = new Object[]{ t, s };
			} else if(ext == ".mat"){
				// The material here is empty, unlike Unity, which loads the saved material's
				// shader and properties.
				Material m = new Material();
				m.name = name;
				a = new Object[]{ m };
			} else {
				// Any other extension is read as text here, while Unity makes TextAssets only from
				// known text and bytes formats.
				TextAsset ta = new TextAsset(File.ReadAllText(file));
				ta.name = name;
				a = new Object[]{ ta };
			}
			files[file] = a;
			return a;
		}

		public static Object Load(string path){ return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance){
			path = Norm(path);
			GameObject g = Prefab(path);
			if(g != null && systemTypeInstance.IsInstanceOfType(g)) return g;
			if(g != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
			foreach(string f in Files(path))
				foreach(Object o in Assets(f)) if(systemTypeInstance.IsInstanceOfType(o)) return o;
			return null;
		}

		public static ResourceRequest LoadAsync(string path){ return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type){
			// The asset is loaded at once and only its readiness waits a frame, unlike Unity,
			// which loads it in the background.
			return new ResourceRequest{ result = Load(path, type), readyFrame = Engine.frameCount + 1 };
		}

		public static Object[] LoadAll(string path){ return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object {
			Object[] all = LoadAll(path, typeof(T));
			T[] r = new T[all.Length];
			for(int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance){
			path = Norm(path);
			List<Object> r = new List<Object>();
			List<string> found = Files(path);
			string[] parts = path.Split('/');
			string d = path.Length == 0 ? root : Dir(parts, parts.Length);
			if(d != null){
				List<string> all = new List<string>(Directory.GetFiles(d, "*", SearchOption.AllDirectories));
				all.Sort(StringComparer.Ordinal);
				foreach(string f in all) if(!f.EndsWith(".meta")) found.Add(f);
			}
			foreach(string f in found)
				foreach(Object o in Assets(f)) if(systemTypeInstance.IsInstanceOfType(o)) r.Add(o);
			return r.ToArray();
		}
	}
}
