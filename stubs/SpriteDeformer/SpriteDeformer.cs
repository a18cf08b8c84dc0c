// Stand-in for Medvedya SpriteDeformerTools' SpriteDeformer (a sprite drawn as a deformable mesh).
// A stand-in, not the library's code: nothing is deformed or drawn.
using UnityEngine;

namespace Medvedya.SpriteDeformerTools {
	public class SpriteDeformer : MonoBehaviour {
		// The MeshRenderer on this object, added if missing (the real component requires one).
		public MeshRenderer meshRender {
			get {
				MeshRenderer r = GetComponent<MeshRenderer>();
				if (r == null) r = gameObject.AddComponent<MeshRenderer>();
				return r;
			}
		}
	}
}
