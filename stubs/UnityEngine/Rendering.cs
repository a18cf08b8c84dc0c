// Stand-in for Unity's engine (UnityEngine): renderers, materials, sprites, textures, meshes and particle systems; they keep the state set, nothing draws. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height){ this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// pivot stays as given to Create, a fraction of the rect, and bounds is centred on zero;
		/// Unity reports pivot in pixels and shifts bounds by it.
		/// </summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot){ return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit){
			return new Sprite{ texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class TextAsset : Object {
		string content;
		public TextAsset() : this(""){}
		public TextAsset(string text){ content = text; }
		public string text { get { return content; } }
		public override string ToString(){ return content; }
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		internal Material(){ colors["_Color"] = Color.white; }
		public Material(Material source){
			name = source.name;
			foreach(KeyValuePair<string, Color> c in source.colors) colors[c.Key] = c.Value;
			foreach(KeyValuePair<string, float> f in source.floats) floats[f.Key] = f.Value;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value){ colors[name] = value; }
		public Color GetColor(string name){ Color c; return colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetFloat(string name, float value){ floats[name] = value; }
		public float GetFloat(string name){ float f; return floats.TryGetValue(name, out f) ? f : 0f; }
	}

	public class Mesh : Object {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
	}

	public class Renderer : Component {
		bool on = true;
		Material shared;
		[NonSerialized] Material own;
		public bool enabled { get { return on; } set { on = value; } }
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
		public Material material {
			get {
				if(own == null){
					own = shared == null ? new Material() : new Material(shared);
					own.name = (shared == null ? "Default" : shared.name) + " (Instance)";
					shared = own;
				}
				return own;
			}
			set { shared = own = value; }
		}
		/// <summary>
		/// Every renderer but SpriteRenderer gives a zero-size box at its position, where Unity's
		/// bounds enclose the drawn mesh or particles.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// Only the scaled size is used, so rotation never enlarges these bounds, unlike Unity's
		/// world-space box around a rotated sprite.
		/// </summary>
		public override Bounds bounds {
			get {
				if(sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale, sz = sprite.bounds.size;
				Vector2 off = new Vector2((0.5f - sprite.pivot.x) * sz.x, (0.5f - sprite.pivot.y) * sz.y);
				return new Bounds(transform.TransformPoint(off), new Vector3(Math.Abs(sz.x * s.x), Math.Abs(sz.y * s.y), 0f));
			}
		}
	}
	public class MeshRenderer : Renderer {}
	public sealed class ParticleSystemRenderer : Renderer {}

	public sealed class ParticleSystem : Component {
		Color startColorF = Color.white;
		Vector3 boxF = Vector3.one;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play(){ playing = true; }
		public void Stop(){ playing = false; }
		public MainModule main { get { return new MainModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }

		public struct MainModule {
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps){ this.ps = ps; }
			public MinMaxGradient startColor { get { return ps.startColorF; } set { ps.startColorF = value.color; } }
		}
		public struct ShapeModule {
			readonly ParticleSystem ps;
			internal ShapeModule(ParticleSystem ps){ this.ps = ps; }
			public Vector3 box { get { return ps.boxF; } set { ps.boxF = value; } }
		}
		public struct MinMaxGradient {
			public Color color;
			public MinMaxGradient(Color color){ this.color = color; }
			public static implicit operator MinMaxGradient(Color color){ return new MinMaxGradient(color); }
		}
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5f;
		public bool orthographic = true;
		Rect viewport = new Rect(0f, 0f, 1f, 1f);
		float aspectF = -1f;
		public Rect rect { get { return viewport; } set { viewport = value; } }
		public Rect pixelRect { get { return new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height); } }
		public float aspect { get { return aspectF > 0f ? aspectF : pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 16f / 9f; } set { aspectF = value; } }

		public static Camera main {
			get {
				foreach(Object o in Engine.FindAll(typeof(Camera))){
					Camera c = (Camera)o;
					if(c.enabledF && c.go.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		/// <summary>
		/// These conversions are always orthographic and ignore the camera's rotation, even when
		/// orthographic is false, unlike Unity, which then projects by perspective.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p){
			Vector3 c = transform.position;
			float h = 2f * orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x) / w + 0.5f, (p.y - c.y) / h + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v){
			Vector3 c = transform.position;
			float h = 2f * orthographicSize, w = h * aspect;
			return new Vector3(c.x + (v.x - 0.5f) * w, c.y + (v.y - 0.5f) * h, c.z + v.z);
		}
		Vector3 ViewportToScreenPoint(Vector3 v){ Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		Vector3 ScreenToViewportPoint(Vector3 s){ Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p){ return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s){ return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
	}

	public sealed class AudioListener : Behaviour {}
}
