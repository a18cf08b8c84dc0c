// Stand-in for Unity UI's (uGUI) Text. A stand-in, not Unity's code: it keeps its colour only.
namespace UnityEngine.UI {
	public class Text : Graphic {
	}
}
