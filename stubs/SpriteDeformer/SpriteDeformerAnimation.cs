// Stand-in for Medvedya SpriteDeformerTools' SpriteDeformerAnimation (an animated deformed sprite).
// A stand-in, not the library's code: nothing is animated or drawn.
namespace Medvedya.SpriteDeformerTools {
	public class SpriteDeformerAnimation : SpriteDeformer {
	}
}
