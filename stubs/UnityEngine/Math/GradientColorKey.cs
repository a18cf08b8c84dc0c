// Stand-in for Unity's engine (UnityEngine): GradientColorKey, a colour at a time of a Gradient. Not Unity's code.
namespace UnityEngine {
	public struct GradientColorKey {
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time){ color = col; this.time = time; }
	}
}
